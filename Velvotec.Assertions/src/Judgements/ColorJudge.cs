/*
 * Judges a Color for the assertion library: ARGB equality and inequality, emptiness and
 * transparency, plus a NumberJudge for each channel and for the packed value. A failing check
 * reports its message through OnFailedInfoChanged and returns false. A judge built from a name
 * only stands for a null target, so every check fails and each channel judge is built in its null
 * form.
 */
using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// Judges a color. Colors are compared by their ARGB value, so Color.Red equals
    /// Color.FromArgb(255, 0, 0); a name is turned into a color by NKiwiColorUtility.CreateColor.
    /// </summary>
    public class ColorJudge : ObjectJudge
    {
        /// <summary>
        /// The name-only constructor never assigns this field, so a null judge reads Color.Empty,
        /// whose channels are all zero.
        /// </summary>
        private readonly Color _targetColor = Color.Empty;

        public ColorJudge(Color aTargetColor, string aTargetName)
            : base(aTargetColor, aTargetName)
        {
            _targetColor = aTargetColor;
        }

        /// <summary>
        /// Target is null; every check then fails through IsNull.
        /// </summary>
        internal ColorJudge(string aTargetName)
            : base(null, aTargetName)
        {
        }

        /// <summary>
        /// The channel value is read before IsNull is tested; for a null judge it is Color.Empty's
        /// zero, and CreateComponentJudge drops it.
        /// </summary>
        public NumberJudge A { get { return CreateComponentJudge(TargetColor.A, "A"); } }

        public NumberJudge R { get { return CreateComponentJudge(TargetColor.R, "R"); } }

        public NumberJudge G { get { return CreateComponentJudge(TargetColor.G, "G"); } }

        public NumberJudge B { get { return CreateComponentJudge(TargetColor.B, "B"); } }

        /// <summary>
        /// ToArgb puts alpha in the top byte, so an opaque color such as Color.Red gives a negative
        /// number.
        /// </summary>
        public NumberJudge Argb { get { return CreateComponentJudge(TargetColor.ToArgb(), "Argb"); } }

        public bool IsEmpty
        {
            get
            {
                // Color.IsEmpty is true only for Color.Empty itself, so a color built from
                // all-zero ARGB values still fails.
                if (IsNull || !TargetColor.IsEmpty)
                {
                    OnFailedInfoChanged("empty");
                    return false;
                }
                return true;
            }
        }

        public bool IsTransparent
        {
            get
            {
                // Only alpha is tested, so Color.Empty and Color.Transparent both pass whatever
                // their RGB values.
                if (IsNull || TargetColor.A != 0)
                {
                    OnFailedInfoChanged("transparent");
                    return false;
                }
                return true;
            }
        }

        protected Color TargetColor
        {
            get { return _targetColor; }
        }

        public bool Is(Color anExpectedColor)
        {
            if (IsNull || TargetColor.ToArgb() != anExpectedColor.ToArgb())
            {
                OnFailedInfoChanged(CreateExpectedMessage(anExpectedColor));
                return false;
            }
            return true;
        }

        public bool Is(string anExpectedColorName)
        {
            return Is(NKiwiColorUtility.CreateColor(anExpectedColorName));
        }

        public bool IsNot(Color aProhibitedColor)
        {
            // A null target fails here too, even though it cannot equal the prohibited color.
            if (IsNull || TargetColor.ToArgb() == aProhibitedColor.ToArgb())
            {
                OnFailedInfoChanged(CreateExpectedMessage("not", aProhibitedColor));
                return false;
            }
            return true;
        }

        public bool IsNot(string aProhibitedColorName)
        {
            return IsNot(NKiwiColorUtility.CreateColor(aProhibitedColorName));
        }

        private NumberJudge CreateComponentJudge(int aComponent, string aComponentName)
        {
            NumberJudge result = IsNull ? new NumberJudge(TargetName) : new NumberJudge(aComponent, TargetName);
            BindFailedInfoChangedEvent(result, aComponentName);
            return result;
        }
    }
}
