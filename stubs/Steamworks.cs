// Stand-in for Steam (the Steamworks.NET members that SteamWorkshopManager calls). Its workshop is a
// local folder named by the STEAM_WORKSHOP_DIR environment variable: one subfolder a published
// item, named by its file id, holding title.txt (the title), owner.txt (the owner's account id) and
// content/ (the item's files). STEAM_USER_ID is the signed-in user's account id. Every item counts as
// subscribed; it is installed when its content folder holds anything. Calls answer when
// SteamAPI.RunCallbacks runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks
{
    public struct PublishedFileId_t
    {
        public ulong m_PublishedFileId;
        public PublishedFileId_t(ulong value) { m_PublishedFileId = value; }
        public override string ToString() => m_PublishedFileId.ToString();
    }

    public struct AppId_t
    {
        public uint m_AppId;
    }

    public struct AccountID_t
    {
        public uint m_AccountID;
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public AccountID_t GetAccountID() => new AccountID_t { m_AccountID = (uint)(m_SteamID & 0xFFFFFFFF) };
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;
    }

    public struct UGCQueryHandle_t
    {
        public ulong m_UGCQueryHandle;
    }

    public struct UGCUpdateHandle_t
    {
        public ulong m_UGCUpdateHandle;
    }

    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8, k_EResultFileNotFound = 9 }

    [Flags]
    public enum EItemState { k_EItemStateNone = 0, k_EItemStateSubscribed = 1, k_EItemStateInstalled = 4 }

    public enum EUserUGCList { k_EUserUGCList_Published = 0, k_EUserUGCList_Subscribed = 6 }

    public enum EUGCMatchingUGCType { k_EUGCMatchingUGCType_Items = 0 }

    public enum EUserUGCListSortOrder { k_EUserUGCListSortOrder_CreationOrderDesc = 0 }

    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
        public string m_rgchTitle;
        public ulong m_ulSteamIDOwner;
    }

    public struct SteamUGCQueryCompleted_t
    {
        public UGCQueryHandle_t m_handle;
        public EResult m_eResult;
        public uint m_unNumResultsReturned;
    }

    public struct SubmitItemUpdateResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate _func;

        public static CallResult<T> Create(APIDispatchDelegate func) => new CallResult<T> { _func = func };

        /// <summary>
        /// Every answer comes with the I/O-failure flag false, and an earlier Set on the same
        /// object stays queued; in Steamworks.NET a failed call can report true, and Set drops the
        /// call it replaces.
        /// </summary>
        public void Set(SteamAPICall_t hAPICall) => SteamAPI.Waiting.Add((hAPICall.m_SteamAPICall, result => _func((T)result, false)));
    }

    public static class SteamAPI
    {
        private static ulong _lastCall;
        internal static readonly Dictionary<ulong, Func<object>> Calls = new Dictionary<ulong, Func<object>>();
        internal static readonly List<(ulong, Action<object>)> Waiting = new List<(ulong, Action<object>)>();

        internal static SteamAPICall_t Call(Func<object> work)
        {
            Calls[++_lastCall] = work;
            return new SteamAPICall_t { m_SteamAPICall = _lastCall };
        }

        // Carries out each call that a CallResult waits for and hands it the answer.
        public static void RunCallbacks()
        {
            foreach (var (call, dispatch) in Waiting.ToList())
            {
                Waiting.Remove((call, dispatch));
                // The work runs here, synchronously, so each waited call answers on the first
                // RunCallbacks after Set; Steam answers only once its servers reply, often frames
                // later.
                if (Calls.Remove(call, out var work))
                    dispatch(work());
            }
        }
    }

    public static class SteamUser
    {
        /// <summary>
        /// A missing variable counts as account zero, and a value that is not a number throws.
        /// </summary>
        public static CSteamID GetSteamID() => Workshop.SteamId(uint.Parse(Environment.GetEnvironmentVariable("STEAM_USER_ID") ?? "0"));
    }

    public static class SteamUtils
    {
        /// <summary>
        /// Always app id zero in this stub; Steamworks.NET gives the running game's app id.
        /// </summary>
        public static AppId_t GetAppID() => new AppId_t();
    }

    public static class SteamUGC
    {
        private static ulong _lastHandle;
        private static readonly Dictionary<ulong, (uint, EUserUGCList)> _queries = new Dictionary<ulong, (uint, EUserUGCList)>();
        private static readonly Dictionary<ulong, List<SteamUGCDetails_t>> _results = new Dictionary<ulong, List<SteamUGCDetails_t>>();
        private static readonly Dictionary<ulong, (PublishedFileId_t, string)> _updates = new Dictionary<ulong, (PublishedFileId_t, string)>();

        /// <summary>
        /// Matching type, sort order, app ids and page are ignored, so every match comes back at
        /// once in folder-listing order, while Steam sorts as asked and pages by fifty.
        /// </summary>
        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            _queries[++_lastHandle] = (unAccountID.m_AccountID, eListType);
            return new UGCQueryHandle_t { m_UGCQueryHandle = _lastHandle };
        }

        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            return SteamAPI.Call(() =>
            {
                var (account, list) = _queries[handle.m_UGCQueryHandle];
                var found = Workshop.Items().Where(i => list != EUserUGCList.k_EUserUGCList_Published || i.m_ulSteamIDOwner == Workshop.SteamId(account).m_SteamID).ToList();
                _results[handle.m_UGCQueryHandle] = found;
                return new SteamUGCQueryCompleted_t { m_handle = handle, m_eResult = EResult.k_EResultOK, m_unNumResultsReturned = (uint)found.Count };
            });
        }

        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            pDetails = default;
            if (!_results.TryGetValue(handle.m_UGCQueryHandle, out var found) || index >= found.Count)
                return false;
            pDetails = found[(int)index];
            return true;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            _results.Remove(handle.m_UGCQueryHandle);
            return _queries.Remove(handle.m_UGCQueryHandle);
        }

        public static uint GetItemState(PublishedFileId_t nPublishedFileID)
        {
            var folder = Workshop.Folder(nPublishedFileID);
            if (!Directory.Exists(folder))
                return (uint)EItemState.k_EItemStateNone;
            var content = Path.Combine(folder, "content");
            var installed = Directory.Exists(content) && Directory.EnumerateFileSystemEntries(content).Any();
            return (uint)(installed ? EItemState.k_EItemStateSubscribed | EItemState.k_EItemStateInstalled : EItemState.k_EItemStateSubscribed);
        }

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            _updates[++_lastHandle] = (nPublishedFileID, null);
            return new UGCUpdateHandle_t { m_UGCUpdateHandle = _lastHandle };
        }

        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder)
        {
            if (!_updates.TryGetValue(handle.m_UGCUpdateHandle, out var update))
                return false;
            _updates[handle.m_UGCUpdateHandle] = (update.Item1, pszContentFolder);
            return true;
        }

        // Replaces the item's content with the folder's files; an unknown item or folder fails.
        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
        {
            var (fileId, source) = _updates[handle.m_UGCUpdateHandle];
            _updates.Remove(handle.m_UGCUpdateHandle);
            return SteamAPI.Call(() =>
            {
                var result = new SubmitItemUpdateResult_t { m_nPublishedFileId = fileId, m_eResult = EResult.k_EResultOK };
                var folder = Workshop.Folder(fileId);
                if (!Directory.Exists(folder))
                    result.m_eResult = EResult.k_EResultFileNotFound;
                else if (string.IsNullOrEmpty(source) || !Directory.Exists(source))
                    result.m_eResult = EResult.k_EResultInvalidParam;
                else
                {
                    var content = Path.Combine(folder, "content");
                    if (Directory.Exists(content))
                        Directory.Delete(content, true);
                    // Only files are copied, not empty subfolders, so a source without files
                    // leaves the item with no content folder.
                    foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                    {
                        var target = Path.Combine(content, Path.GetRelativePath(source, file));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.Copy(file, target);
                    }
                }
                return result;
            });
        }
    }

    internal static class Workshop
    {
        private static string Root => Environment.GetEnvironmentVariable("STEAM_WORKSHOP_DIR") ?? "";

        internal static string Folder(PublishedFileId_t id) => Path.Combine(Root, id.ToString());

        // An individual account's 64-bit Steam id.
        internal static CSteamID SteamId(uint accountId) => new CSteamID { m_SteamID = 0x0110000100000000UL | accountId };

        internal static IEnumerable<SteamUGCDetails_t> Items()
        {
            if (!Directory.Exists(Root))
                return Enumerable.Empty<SteamUGCDetails_t>();
            return Directory.GetDirectories(Root).Where(d => ulong.TryParse(Path.GetFileName(d), out _)).Select(d => new SteamUGCDetails_t
            {
                m_nPublishedFileId = new PublishedFileId_t(ulong.Parse(Path.GetFileName(d))),
                m_eResult = EResult.k_EResultOK,
                m_rgchTitle = Read(d, "title.txt"),
                m_ulSteamIDOwner = SteamId(uint.TryParse(Read(d, "owner.txt"), out var owner) ? owner : 0).m_SteamID
            });
        }

        private static string Read(string folder, string file)
        {
            var path = Path.Combine(folder, file);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }
    }
}
