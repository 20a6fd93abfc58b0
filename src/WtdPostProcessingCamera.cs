/*
 * Drives three effects of one post-processing volume: Awake looks each up in the volume's profile
 * and keeps it, and the public methods then write values straight into those settings.
 * SetCreditsEffects turns vignette and grain on at fixed strengths; Reset turns them off again and
 * sets saturation back to zero.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// The camera's post-processing: saturation, and the vignette and grain of the credits look.
/// </summary>
public class WtdPostProcessingCamera : Singleton<WtdPostProcessingCamera>
{
    private const float CREDITS_VIGNETTE = 0.45f;
    private const float CREDITS_GRAIN = 0.6f;

    [SerializeField]
    private PostProcessVolume _volume;

    private ColorGrading _colorGrading;
    private Vignette _vignette;
    private Grain _grain;

    /// <summary>
    /// An effect missing from the profile leaves its field null, because TryGetSettings then gives
    /// null.
    /// </summary>
    private void Awake()
    {
        _volume.profile.TryGetSettings(out _colorGrading);
        _volume.profile.TryGetSettings(out _vignette);
        _volume.profile.TryGetSettings(out _grain);
    }

    public void ResetSaturation()
    {
        // Zero is neutral saturation, neither raised nor lowered.
        _colorGrading.saturation.value = 0f;
    }

    public void SetCreditsEffects()
    {
        _vignette.enabled.value = true;
        _vignette.intensity.value = CREDITS_VIGNETTE;
        _grain.enabled.value = true;
        _grain.intensity.value = CREDITS_GRAIN;
    }

    public void Reset()
    {
        ResetSaturation();
        _vignette.enabled.value = false;
        _vignette.intensity.value = 0f;
        _grain.enabled.value = false;
        _grain.intensity.value = 0f;
    }
}
