using UnityEngine;

/// <summary>
/// Parent of the scene's video players.
/// </summary>
public class VideoPlayerHolder : Singleton<VideoPlayerHolder>
{
    /// <summary>
    /// A new child for one player.
    /// </summary>
    public Transform GetNewChildHolder()
    {
        var holder = new GameObject("VideoPlayer");
        holder.transform.SetParent(transform);
        return holder.transform;
    }
}
