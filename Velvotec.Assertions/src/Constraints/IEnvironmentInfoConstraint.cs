/*
 * Checks on the development environment: the active configuration name and whether it is a debug
 * configuration.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface IEnvironmentInfoConstraint
    {
        IStringConstraint ActiveConfigurationName { get; }

        void IsDebugging();
    }
}
