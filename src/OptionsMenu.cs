using UnityEngine;

/// <summary>
/// Holds the options pages and shows one at a time.
/// </summary>
public class OptionsMenu : MonoBehaviour
{
    [SerializeField]
    private OptionsMenuUpdateClipPack _updateClipPackMenu;

    public void ShowUpdateClipPackMenu()
    {
        OpenMenu(_updateClipPackMenu);
    }

    /// <summary>
    /// Hides the open page and opens the given one.
    /// </summary>
    public void OpenMenu(OptionsSubMenu menu)
    {
        foreach (var page in GetComponentsInChildren<OptionsSubMenu>())
            page.gameObject.SetActive(false);

        menu.gameObject.SetActive(true);
        menu.PrepareForOpening();
    }
}
