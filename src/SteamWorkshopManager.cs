using System.Collections.Generic;
using Steamworks;

/// <summary>
/// The game's side of the Steam workshop: the installed clip packs, the user's own packs, and
/// uploading new content over one of them.
/// </summary>
public class SteamWorkshopManager : Singleton<SteamWorkshopManager>
{
    public class CreatedWorkshopItem
    {
        public string title;
        public PublishedFileId_t fileId;
    }

    private CallResult<SteamUGCQueryCompleted_t> _queryCompleted;
    private CallResult<SubmitItemUpdateResult_t> _itemUpdated;

    private void Update()
    {
        SteamAPI.RunCallbacks();
    }

    /// <summary>
    /// The subscribed items whose content is on this machine.
    /// </summary>
    public List<SteamUGCDetails_t> GetInstalledWorkshopItems()
    {
        return QueryUserItems(EUserUGCList.k_EUserUGCList_Subscribed).FindAll(item => (SteamUGC.GetItemState(item.m_nPublishedFileId) & (uint)EItemState.k_EItemStateInstalled) != 0);
    }

    public List<CreatedWorkshopItem> GetCreatedWorkshopItems()
    {
        return QueryUserItems(EUserUGCList.k_EUserUGCList_Published).ConvertAll(item => new CreatedWorkshopItem
        {
            title = item.m_rgchTitle,
            fileId = item.m_nPublishedFileId
        });
    }

    /// <summary>
    /// Submits the folder as the item's new content; Steam answers through Update's callbacks.
    /// </summary>
    public void UpdateExistingItem(PublishedFileId_t fileId, string contentPath, OptionsMenuClipPackBase page)
    {
        var handle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), fileId);
        SteamUGC.SetItemContent(handle, contentPath);
        _itemUpdated = CallResult<SubmitItemUpdateResult_t>.Create((result, ioFailure) =>
        {
            if (!ioFailure && result.m_eResult == EResult.k_EResultOK)
                page.UploadSuccessful(fileId.ToString());
            else
                page.UploadFailed(ioFailure ? "нет связи со Steam" : result.m_eResult.ToString());
        });
        _itemUpdated.Set(SteamUGC.SubmitItemUpdate(handle, null));
    }

    /// <summary>
    /// Runs Steam's callbacks until the query of the signed-in user's list has answered.
    /// </summary>
    private List<SteamUGCDetails_t> QueryUserItems(EUserUGCList list)
    {
        var items = new List<SteamUGCDetails_t>();
        var answered = false;
        var appId = SteamUtils.GetAppID();
        var query = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), list, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, appId, appId, 1);
        _queryCompleted = CallResult<SteamUGCQueryCompleted_t>.Create((result, ioFailure) =>
        {
            for (uint i = 0; !ioFailure && i < result.m_unNumResultsReturned; i++)
                if (SteamUGC.GetQueryUGCResult(result.m_handle, i, out var details))
                    items.Add(details);
            SteamUGC.ReleaseQueryUGCRequest(result.m_handle);
            answered = true;
        });
        _queryCompleted.Set(SteamUGC.SendQueryUGCRequest(query));
        while (!answered)
            SteamAPI.RunCallbacks();
        return items;
    }
}
