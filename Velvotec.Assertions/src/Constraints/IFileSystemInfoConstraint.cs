/*
 * Checks on a file-system entry: whether it exists, and its extension, name and full name as
 * string checks.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface IFileSystemInfoConstraint : IObjectConstraint
    {
        void Exists();

        void NotExists();

        IStringConstraint Extension { get; }

        IStringConstraint Name { get; }

        IStringConstraint FullName { get; }
    }
}
