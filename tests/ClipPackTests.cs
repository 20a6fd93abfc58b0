/*
 * Builds a fake workshop folder in a temp directory and drives the two clip-pack pages of the
 * options menu. Item lays out one workshop item on disk. Shown reads the labels of the active Pack
 * slots on a page. Settings exposes the disabled-pack ids that the selection page toggles. Each
 * test gets a fresh folder through the constructor, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using Xunit;

public class ClipPackTests : SceneTest, IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty folder.
    /// </summary>
    private readonly string _workshop = Directory.CreateTempSubdirectory().FullName;

    public ClipPackTests()
    {
        // User id 7 matches Item's default owner, so items made with owner 8 count as someone
        // else's.
        Environment.SetEnvironmentVariable("STEAM_WORKSHOP_DIR", _workshop);
        Environment.SetEnvironmentVariable("STEAM_USER_ID", "7");
    }

    public void Dispose() => Directory.Delete(_workshop, true);

    /// <summary>
    /// An item is a folder named by its id, holding title.txt, owner.txt and a content folder. Only
    /// installed items get a clip in content. The folder path is returned so a test can delete the
    /// item.
    /// </summary>
    private string Item(int id, string title, int owner = 7, bool installed = true)
    {
        var folder = Path.Combine(_workshop, id.ToString());
        Directory.CreateDirectory(Path.Combine(folder, "content"));
        File.WriteAllText(Path.Combine(folder, "title.txt"), title);
        File.WriteAllText(Path.Combine(folder, "owner.txt"), owner.ToString());
        if (installed)
            File.WriteAllText(Path.Combine(folder, "content", "clip.mp4"), title);
        return folder;
    }

    private static void Open(string page) => Get<OptionsMenu>("Options").OpenMenu(Get<OptionsSubMenu>("Options/" + page));

    /// <summary>
    /// The page has nine slots, and inactive slots are skipped, so the result holds only the rows
    /// on screen, in slot order.
    /// </summary>
    private static string[] Shown(string page) => Enumerable.Range(1, 9).Where(i => Active($"Options/{page}/Pack{i}")).Select(i => Get<TMP_Text>($"Options/{page}/Pack{i}").text).ToArray();

    private static GameSettings Settings => SaveDataManager.Instance.GetGameSettings();

    [Fact]
    public void WithNothingInstalledOnlyTheEmptyStateShows()
    {
        // An item with no clip in content is not offered for selection, so the page falls back to
        // its empty state.
        Item(5, "Not downloaded", installed: false);
        Open("SelectClipPacks");
        Assert.Empty(Shown("SelectClipPacks"));
        Assert.True(Active("Options/SelectClipPacks/NoPacksHeader") && Active("Options/SelectClipPacks/NoClipsBack") && Active("Options/SelectClipPacks/ViewWorkshop"));
        Assert.False(Active("Options/SelectClipPacks/Back") || Active("Options/SelectClipPacks/Next"));
    }

    [Fact]
    public void SelectingListsDefaultThenPacksByTitleAndTogglesDisabledIds()
    {
        Item(2, "Zombies");
        Item(3, "Animals");
        // Id "2" is Zombies. The default entry comes first and packs follow sorted by title, so
        // Zombies lands in slot 3 and shows as off.
        Settings.disabledClipPacks.Add("2");
        Open("SelectClipPacks");
        Assert.Equal(new[] { "Стандартные клипы", "Animals", "Zombies" }, Shown("SelectClipPacks"));
        Assert.Equal("ВЫКЛ", Get<TMP_Text>("Options/SelectClipPacks/Pack3/Value").text);
        Assert.Equal(-40f, ((UnityEngine.RectTransform)Commands.Find("Options/SelectClipPacks/Back").transform).anchoredPosition.y);

        // Slot 3 (id 2) is re-enabled and drops out of the list. Slot 1 is the default entry and
        // adds "default".
        Get<MenuButton>("Options/SelectClipPacks/Pack3").Click();
        Get<MenuButton>("Options/SelectClipPacks/Pack1").Click();
        Assert.Equal(new[] { "default" }, Settings.disabledClipPacks);
        // Slot 1 re-enables the default entry. Slot 2 (Animals, id 3) adds "3", then slot 3 adds
        // "2", so ids keep click order.
        Get<MenuButton>("Options/SelectClipPacks/Pack2").Click();
        Get<MenuButton>("Options/SelectClipPacks/Pack3").Click();
        Assert.Equal(new[] { "3", "2" }, Settings.disabledClipPacks);
        Assert.Equal("ВКЛ", Get<TMP_Text>("Options/SelectClipPacks/Pack1/Value").text);
    }

    [Fact]
    public void MoreThanNinePacksShowEightAPageAndNextCycles()
    {
        // Ten packs plus the default make eleven entries. The first page shows eight of them (the
        // default and Pack 10 to 16), the second shows Pack 17 to 19, and a further Next wraps
        // back to the first page.
        for (int i = 10; i < 20; i++)
            Item(i, "Pack " + i);
        Open("SelectClipPacks");
        Assert.True(Active("Options/SelectClipPacks/Next"));
        Assert.Equal(8, Shown("SelectClipPacks").Length);
        Get<MenuButton>("Options/SelectClipPacks/Next").Click();
        Assert.Equal(new[] { "Pack 17", "Pack 18", "Pack 19" }, Shown("SelectClipPacks"));
        Get<MenuButton>("Options/SelectClipPacks/Next").Click();
        Assert.Equal("Стандартные клипы", Shown("SelectClipPacks")[0]);
    }

    [Fact]
    public void OwnPacksListOpensTheUpdatePageWhichReplacesTheContent()
    {
        Item(4, "Mine B");
        // The update list includes items that are not installed. It shows only the user's own
        // items, sorted by title, so Mine A comes before Mine B.
        Item(5, "Mine A", installed: false);
        Item(6, "Someone else's", owner: 8);
        Open("UpdateClipPackList");
        Assert.Equal(new[] { "Mine A", "Mine B" }, Shown("UpdateClipPackList"));

        Get<MenuButton>("Options/UpdateClipPackList/Pack2").Click();
        Assert.True(Active("Options/UpdateClipPack"));
        Assert.Equal("Mine B", Get<TMP_Text>("Options/UpdateClipPack/PackName").text);

        var clips = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(clips, "new.mp4"), "new");
        Get<TMP_InputField>("Options/UpdateClipPack/Folder").text = clips;
        // The page's button group is disabled at once. After the short wait it is enabled again,
        // and the content folder holds only the new clip, so the old clip.mp4 is gone.
        Get<MenuButton>("Options/UpdateClipPack/Upload").Click();
        Assert.False(Get<MenuButtonGroup>("Options/UpdateClipPack").enabled);
        Wait(0.05f);
        Assert.Equal("Набор клипов был успешно обновлён.", Get<TMP_Text>("Options/UpdateClipPack/Info").text);
        Assert.Equal(new[] { "new.mp4" }, Directory.GetFiles(Path.Combine(_workshop, "4", "content")).Select(Path.GetFileName));
        Assert.True(Get<MenuButtonGroup>("Options/UpdateClipPack").enabled);
    }

    [Fact]
    public void UpdateFailsForAMissingItemOrFolderAndUnlocksThePage()
    {
        var item = Item(4, "Mine");
        Open("UpdateClipPackList");
        Get<MenuButton>("Options/UpdateClipPackList/Pack1").Click();
        // First failure: the folder to upload does not exist. Second failure: the folder exists
        // but the item's own folder has been deleted.
        Get<TMP_InputField>("Options/UpdateClipPack/Folder").text = Path.Combine(_workshop, "missing");
        Get<MenuButton>("Options/UpdateClipPack/Upload").Click();
        Wait(0.05f);
        Assert.StartsWith("Не удалось", Get<TMP_Text>("Options/UpdateClipPack/Info").text);

        Directory.Delete(item, true);
        Get<TMP_InputField>("Options/UpdateClipPack/Folder").text = _workshop;
        Get<MenuButton>("Options/UpdateClipPack/Upload").Click();
        Wait(0.05f);
        Assert.StartsWith("Не удалось", Get<TMP_Text>("Options/UpdateClipPack/Info").text);
        Assert.True(Get<MenuButtonGroup>("Options/UpdateClipPack").enabled);
        // Both failures leave the page usable again, with Upload not disabled.
        Assert.False(Get<MenuButton>("Options/UpdateClipPack/Upload").IsDisabled());
    }

    [Fact]
    public void NoOwnPacksShowsTheEmptyState()
    {
        Item(6, "Someone else's", owner: 8);
        Open("UpdateClipPackList");
        Assert.Empty(Shown("UpdateClipPackList"));
        Assert.True(Active("Options/UpdateClipPackList/NoPacksHeader"));
    }
}
