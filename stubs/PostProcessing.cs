// Stand-in for the engine's post-processing package (UnityEngine.Rendering.PostProcessing): a volume
// whose profile holds the effect settings as plain values; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        /// <summary>
        /// In this stub a parameter holds just a value; the package's parameters also carry an
        /// override state that decides whether the value is applied.
        /// </summary>
        public float value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public class BoolParameter
    {
        public bool value;
        public override string ToString() => value.ToString();
    }

    public class PostProcessEffectSettings
    {
        public BoolParameter enabled = new BoolParameter();
    }

    public class ColorGrading : PostProcessEffectSettings
    {
        public FloatParameter saturation = new FloatParameter();
    }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class Grain : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class PostProcessProfile
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        /// <summary>
        /// Here a plain field that stays null until set; in the package, profile is a property that
        /// on first read makes and returns a copy of the shared profile.
        /// </summary>
        public PostProcessProfile profile;
    }
}
