using TMPro;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Uploads new content over one of the player's existing workshop items.
/// </summary>
public class OptionsMenuUpdateClipPack : OptionsMenuClipPackBase
{
    [SerializeField]
    private TMP_Text _packNameText;

    private SteamWorkshopManager.CreatedWorkshopItem _workshopItem;

    /// <summary>
    /// Must be called before upload, since PerformUpload reads the file id from this item.
    /// </summary>
    public void SetWorkshopItem(SteamWorkshopManager.CreatedWorkshopItem item)
    {
        _workshopItem = item;
        _packNameText.text = _workshopItem.title;
    }

    public override void SetHeaderColor(Color c)
    {
        base.SetHeaderColor(c);
        _packNameText.color = c;
    }

    protected override void PerformUpload()
    {
        SteamWorkshopManager.Instance.UpdateExistingItem(_workshopItem.fileId, _contentPath, this);
    }

    protected override bool UploadValidation()
    {
        // This shouldn't fail at uploading since these were created on the device. Only time this will fail is if someone deletes the item while the game is loaded.
        return true;
    }

    public override void UploadSuccessful(string fileId)
    {
        base.UploadSuccessful(fileId);

        SetInfoText("Набор клипов был успешно обновлён.");
    }
}
