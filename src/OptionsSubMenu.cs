using TMPro;
using UnityEngine;

/// <summary>
/// Base of the options pages: a header and the page's button group on the same object.
/// </summary>
public class OptionsSubMenu : MonoBehaviour
{
    [SerializeField]
    private TMP_Text _headerText;

    protected MenuButtonGroup _menuGroup;

    protected virtual void Awake()
    {
        _menuGroup = GetComponent<MenuButtonGroup>();
    }

    public virtual void SetHeaderColor(Color c)
    {
        _headerText.color = c;
    }

    public virtual void PrepareForOpening(int selected = 0)
    {
        _menuGroup.StoreButtons(false);
        _menuGroup.UpdateSelected(selected);
    }
}
