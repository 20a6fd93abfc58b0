/*
 * Lets the player choose which clip packs are used by toggling entries tied to the
 * disabledClipPacks set in the saved game settings. PrepareForOpening collects the child toggles
 * and builds an option list: the built-in default pack first, then installed Steam Workshop items
 * sorted by title. It then picks single-page or paged display and calls SetupCurrentPage.
 * SetupCurrentPage maps the visible toggles onto a slice of that list and binds each one to add or
 * remove its id. CheckAllDisabled runs on opening and after every toggle change, so the default
 * pack is re-enabled whenever no installed item is left enabled.
 */
using System.Collections.Generic;
using Steamworks;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenuSelectClipPacks : OptionsSubMenu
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
    private GameObject _viewSteamWorkshopButton;
    [SerializeField]
    private MenuButtonToggle _lastToggle;

    /// <summary>
    /// 1-based page number. SetupCurrentPage turns it into a starting offset of 8 * (_page - 1).
    /// </summary>
    private int _page;
    private List<MenuButtonToggle> _packToggles;
    private bool _singlePage;

    /// <summary>
    /// Position one past the last visible toggle in a multi-page listing. NextPage hands it to
    /// _menuGroup.UpdateSelected.
    /// </summary>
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
        // Toggles are gathered including inactive ones. This must happen before CheckAllDisabled,
        // which may read _packToggles[0].
        _packToggles = GetComponentsInChildren<MenuButtonToggle>(true).ToList();
        CheckAllDisabled();
        
        var installed = SteamWorkshopManager.Instance.GetInstalledWorkshopItems();
        _nextButton.gameObject.SetActive(false);
        _backButton.gameObject.SetActive(false);
        _noClipsBackButton.gameObject.SetActive(false);
        _viewSteamWorkshopButton.gameObject.SetActive(false);
        _noPacksHeader.gameObject.SetActive(false);

        for (int i = 0; i < _packToggles.Count; i++)
        {
            _packToggles[i].gameObject.SetActive(false);
        }

        // With no installed items, only the empty-state controls are shown and _options is left as
        // it was. The default pack is not listed in this case.
        if (installed.Count == 0)
        {
            _noPacksHeader.gameObject.SetActive(true);
            _noClipsBackButton.gameObject.SetActive(true);
            _viewSteamWorkshopButton.gameObject.SetActive(true);
            _menuGroup.StoreButtons(true);
            return;
        }
        else
        {
            _backButton.gameObject.SetActive(true);
        }

        _options.Clear();
        _options.Add(new ClipPackOption
        {
            id = "default",
            display = "Стандартные клипы"
        });
        installed = installed.OrderBy(x => x.m_rgchTitle).ToList();
        
        for(int i = 0; i < installed.Count; i++)
        {
            var item = installed[i];
            
            _options.Add(new ClipPackOption
            {
                id = item.m_nPublishedFileId.ToString(),
                display = item.m_rgchTitle
            });
        }

        // Up to nine entries fit on one page and use every toggle. Above nine, _lastToggle is
        // dropped from this opening's toggle list to make room for the Next button. That leaves
        // eight per page, the page size SetupCurrentPage assumes.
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

    /// <summary>
    /// Treats the set as all disabled when every installed item's id is in disabledClipPacks, which
    /// includes the case where none are installed. In that case it removes "default" from the set
    /// so the built-in pack stays enabled. If page 1 is showing, it also ticks the first toggle,
    /// since that toggle holds the default entry there.
    /// </summary>
    private void CheckAllDisabled()
    {
        var installed = SteamWorkshopManager.Instance.GetInstalledWorkshopItems();
        var disabled = true;
        for (int i = 0; i < installed.Count; i++)
        {
            var item = installed[i];
            var id = item.m_nPublishedFileId.ToString();

            if (SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Contains(id))
            {
                continue;
            }
            else
            {
                disabled = false;
                break;
            }
        }

        if(disabled)
        {
            if (SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Contains("default"))
            {
                SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Remove("default");
                if(_page == 1)
                {
                    _packToggles[0].SetValue(true);
                }
            }
        }
    }

    public void NextPage()
    {
        _page++;
        SetupCurrentPage();
        _menuGroup.UpdateSelected(_currentNextIndex);
    }

    private List<MenuButtonToggle> _clipPackButtons = new List<MenuButtonToggle>();
    private List<ClipPackOption> _options = new List<ClipPackOption>();

    private void SetupCurrentPage()
    {
        // Example with 20 options: pages 1, 2 and 3 start at 0, 8 and 16. A fourth NextPage gives
        // 24, which is past the end, so the page wraps to 1 and the setup runs again.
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
                // On a single page the back button follows the entries. After the loop its y is
                // 120 - 80 * i for the last shown i, so three entries put it at -40.
                if (_singlePage)
                {
                    _backButton.anchoredPosition = new Vector2(_backButton.anchoredPosition.x, 120 - (80 * i));
                }
                else
                {
                    _currentNextIndex = i + 1;
                }
                
                // A toggle shows on when its pack id is absent from disabledClipPacks.
                button.SetValue(!SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Contains(_options[index].id));
                button.gameObject.SetActive(true);
                button.SetTitleText(_options[index].display);
                // index is declared inside the loop, so each handler captures its own position and
                // reads _options at the time of the click.
                button.SetOnValueChanged((bool value) =>
                {
                    if (value)
                    {
                        SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Remove(_options[index].id);
                    }
                    else
                    {
                        SaveDataManager.Instance.GetGameSettings().disabledClipPacks.Add(_options[index].id);
                    }

                    CheckAllDisabled();
                });
            }
        }

        _menuGroup.StoreButtons(true);
    }
}
