/*
 * Persistent single overlay that plays a film-grain video onto a RawImage. Awake detaches the
 * object and marks it DontDestroyOnLoad, and any second copy is destroyed. PrepareVideoPlayer
 * creates the player once on the shared holder and plays it when ready. Hide disposes the player,
 * so after Hide the video needs PrepareVideoPlayer again; Show only activates the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class FilmGrainAnimation : MonoBehaviour
{
    [SerializeField]
    private RawImage _videoPlaybackTarget = null;

    public static FilmGrainAnimation Instance;

    private Canvas _canvas;

    private IVideoPlayerWrapper _videoPlayer = null;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            // DontDestroyOnLoad applies only to root objects, hence the unparenting.
            transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
            _canvas = GetComponentInChildren<Canvas>(true);
            Hide();
        }
    }

    public void PrepareVideoPlayer()
    {
        // Idempotent while a player exists.
        if (_videoPlayer != null)
            return;

        _videoPlayer = VideoPlayerHelper.SetupVideoPlayer(VideoPlayerHolder.Instance.gameObject, "film-grain.mp4", "UiVideo", 1920, 1080, true, VideoAspectRatio.FitOutside);
        _videoPlayer.Prepare(PrepareComplete);
    }

    private void DisposeVideoPlayer()
    {
        if (_videoPlayer != null)
        {
            _videoPlayer.Dispose();
            _videoPlayer = null;
        }
    }

    private void PrepareComplete(IVideoPlayerWrapper vp = null)
    {
        // Ignores the argument and plays the stored player.
        _videoPlayer.Play(_videoPlaybackTarget);
    }

    public void Hide()
    {
        _canvas.gameObject.SetActive(false);
        DisposeVideoPlayer();
    }

    public void Show()
    {
        _canvas.gameObject.SetActive(true);
    }
}
