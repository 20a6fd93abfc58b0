using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene built by the example, after its first frame.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scene.Build();
        Engine.RunFrame(Commands.FRAME_TIME);
    }

    protected static T Get<T>(string path) => Commands.Find(path).GetComponent<T>();

    protected static bool Active(string path) => Commands.Find(path).activeInHierarchy;

    protected static void Wait(float seconds) => Commands.Wait(seconds);

    protected static bool Playing(string path, string clip)
    {
        var source = Get<AudioSource>(path);
        return source.isPlaying && source.clip.name == clip;
    }
}
