using System;

namespace Velvotec.Libraries
{
    /// <summary>
    /// Marks code left out of test coverage, such as calls into Windows. Marker only.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CoverageExcludeAttribute : Attribute
    {
    }
}
