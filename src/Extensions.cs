using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class Extensions
{
    private static readonly System.Random _random = new System.Random();

    /// <summary>
    /// Changes only the alpha; the colour stays.
    /// </summary>
    public static void SetAlpha(this Graphic graphic, float alpha)
    {
        var color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }

    public static void SetAlpha(this Graphic[] graphics, float alpha)
    {
        for (int i = 0; i < graphics.Length; i++)
            graphics[i].SetAlpha(alpha);
    }

    /// <summary>
    /// Reorders the array in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = _random.Next(i + 1);
            (array[i], array[j]) = (array[j], array[i]);
        }
    }

    /// <summary>
    /// Clears the render texture the image shows, so its last frame is not seen again.
    /// </summary>
    public static void ClearRenderTexture(this RawImage image)
    {
        var texture = image.texture as RenderTexture;
        if (texture == null)
            return;

        var previous = RenderTexture.active;
        RenderTexture.active = texture;
        GL.Clear(true, true, Color.clear);
        RenderTexture.active = previous;
    }

    /// <summary>
    /// Replaces each listed word, whole and in any case, with asterisks of its length, at the level
    /// last set on the ProfanityFilterManager. The second item says whether a word was found.
    /// </summary>
    public static (string, bool) ApplyBadWordFilter(this string text)
    {
        return Singleton<ProfanityFilterManager>.Instance.Filter(text);
    }

    /// <summary>
    /// Fades the sources out together over unscaled time, then stops them.
    /// </summary>
    public static IEnumerator FadeOut(this AudioSource[] sources, float seconds)
    {
        var start = new float[sources.Length];
        for (int i = 0; i < sources.Length; i++)
            start[i] = sources[i].volume;

        float elapsed = 0f;
        while (elapsed <= seconds)
        {
            elapsed += Time.unscaledDeltaTime;
            for (int i = 0; i < sources.Length; i++)
                sources[i].volume = Mathf.Lerp(start[i], 0f, elapsed / seconds);
            yield return null;
        }

        for (int i = 0; i < sources.Length; i++)
            sources[i].Stop();
    }
}
