using TMPro;
using UnityEngine;

/// <summary>
/// Base of the pages that upload a folder of clips to the workshop. The upload button calls
/// Upload; the page stays locked until the upload reports back.
/// </summary>
public abstract class OptionsMenuClipPackBase : OptionsSubMenu
{
    [SerializeField]
    private TMP_InputField _contentPathInput;
    [SerializeField]
    private TMP_Text _infoText;
    [SerializeField]
    private MenuButton _uploadButton;

    protected string _contentPath;

    protected abstract void PerformUpload();

    protected abstract bool UploadValidation();

    public void Upload()
    {
        _contentPath = _contentPathInput.text.Trim();
        if (!UploadValidation())
            return;

        SetLocked(true);
        SetInfoText("Загрузка...");
        PerformUpload();
    }

    public virtual void UploadSuccessful(string fileId)
    {
        SetLocked(false);
        SetInfoText("Загрузка завершена.");
    }

    public virtual void UploadFailed(string reason)
    {
        SetLocked(false);
        SetInfoText("Не удалось загрузить набор клипов: " + reason);
    }

    public void SetInfoText(string text)
    {
        _infoText.text = text;
    }

    private void SetLocked(bool locked)
    {
        _menuGroup.enabled = !locked;
        _uploadButton.SetDisabled(locked);
    }
}
