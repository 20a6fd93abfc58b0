/*
 * Lists the Steam Workshop items this user created, sorted by title, so one can be chosen for
 * updating. PrepareForOpening fetches the items and sets up single-page or paged display.
 * SetupCurrentPage binds each visible toggle to its item. Picking an entry passes the item to
 * _updateClipPackMenu and asks _optionsMenu to show that menu; no settings are written.
 */
using System.Collections.Generic;
using Steamworks;
using System.Linq;
using TMPro;
using UnityEngine;

public class OptionsMenuUpdateClipPackList : OptionsSubMenu
{
    [SerializeField]
    private TMP_Text _noPacksHeader;
    [SerializeField]
    private GameObject _nextButton;
    [SerializeField]
    private RectTransform _backButton;
    [SerializeField]
    private GameObject _noClipsBackButton;
    [SerializeField]
    private MenuButtonToggle _lastToggle;
    [SerializeField]
    private OptionsMenu _optionsMenu;
    [SerializeField]
    private OptionsMenuUpdateClipPack _updateClipPackMenu;

    private int _page;
    private List<MenuButtonToggle> _packToggles;
    private bool _singlePage;

    private int _currentNextIndex;

    public override void SetHeaderColor(Color c)
    {
        base.SetHeaderColor(c);
        _noPacksHeader.color = c;
    }

    public override void PrepareForOpening(int selected = 0)
    {
        base.PrepareForOpening(selected);

        _page = 1;
        _packToggles = GetComponentsInChildren<MenuButtonToggle>(true).ToList();

        // _options is replaced with a fresh list on every opening. When it is empty, only the
        // empty-state header and back button are shown and paging is skipped.
        _options = SteamWorkshopManager.Instance.GetCreatedWorkshopItems();
        _nextButton.gameObject.SetActive(false);
        _backButton.gameObject.SetActive(false);
        _noClipsBackButton.gameObject.SetActive(false);
        _noPacksHeader.gameObject.SetActive(false);

        for (int i = 0; i < _packToggles.Count; i++)
        {
            _packToggles[i].gameObject.SetActive(false);
        }

        if (_options.Count == 0)
        {
            _noPacksHeader.gameObject.SetActive(true);
            _noClipsBackButton.gameObject.SetActive(true);
            _menuGroup.StoreButtons(true);
            return;
        }
        else
        {
            _backButton.gameObject.SetActive(true);
        }

        _options = _options.OrderBy(x => x.title).ToList();

        // Uses the same paging rule as the pack selection list. Up to nine items use every toggle
        // on one page. More than nine remove _lastToggle to make room for the Next button and show
        // eight per page.
        _singlePage = _options.Count <= 9;
        if (!_singlePage)
        {
            _nextButton.SetActive(true);
            _packToggles.Remove(_lastToggle);
            _lastToggle.gameObject.SetActive(false);

            _backButton.anchoredPosition = new Vector2(_backButton.anchoredPosition.x, -520f);
        }

        SetupCurrentPage();
    }

    public void NextPage()
    {
        _page++;
        SetupCurrentPage();
        _menuGroup.UpdateSelected(_currentNextIndex);
    }

    private List<MenuButtonToggle> _clipPackButtons = new List<MenuButtonToggle>();
    private List<SteamWorkshopManager.CreatedWorkshopItem> _options = new List<SteamWorkshopManager.CreatedWorkshopItem>();

    private void SetupCurrentPage()
    {
        // Page p starts at 8 * (p - 1). For 10 items, page 2 starts at 8 and shows two entries.
        // Page 3 would start at 16, so it wraps back to page 1.
        int bottom = 8 * (_page - 1);
        if (bottom >= _options.Count && _options.Count != 0)
        {
            _page = 1;
            SetupCurrentPage();
            return;
        }

        for (int i = 0; i < _packToggles.Count; i++)
        {
            var button = _packToggles[i];
            int index = i + bottom;
            if (index >= _options.Count)
            {
                button.gameObject.SetActive(false);
            }
            else
            {
                if (_singlePage)
                {
                    _backButton.anchoredPosition = new Vector2(_backButton.anchoredPosition.x, 120 - (80 * i));
                }
                else
                {
                    _currentNextIndex = i + 1;
                }

                button.gameObject.SetActive(true);
                button.SetTitleText(_options[index].title);
                // The toggle's new value is ignored. Any change opens the update menu for the item
                // at the captured index, read at click time.
                button.SetOnValueChanged((bool value) =>
                {
                    _updateClipPackMenu.SetWorkshopItem(_options[index]);
                    _optionsMenu.ShowUpdateClipPackMenu();
                });
            }
        }

        _menuGroup.StoreButtons(true);
    }
}
