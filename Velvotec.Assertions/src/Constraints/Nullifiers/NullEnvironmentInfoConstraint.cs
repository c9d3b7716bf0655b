/*
 * A no-op IEnvironmentInfoConstraint. Its shared Instance returns NullStringConstraint.Instance
 * for ActiveConfigurationName, and its IsDebugging returns at once without judging or reporting
 * anything.
 */
namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullEnvironmentInfoConstraint : IEnvironmentInfoConstraint
    {
        public static readonly IEnvironmentInfoConstraint Instance = new NullEnvironmentInfoConstraint();


        #region IEnvironmentInfoConstraint Members

        public IStringConstraint ActiveConfigurationName
        {
            get { return NullStringConstraint.Instance; }
        }


        #endregion

        #region IEnvironmentInfoConstraint Members

        public void IsDebugging() {}

        #endregion
    }
}
