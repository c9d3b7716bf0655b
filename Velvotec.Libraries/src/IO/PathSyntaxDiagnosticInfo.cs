namespace Velvotec.Libraries.IO
{
    /// <summary>
    /// Result of PathUtility.DianosePathSyntax: whether the path syntax is usable, and why not.
    /// </summary>
    public class PathSyntaxDiagnosticInfo
    {
        private readonly bool _isAvailablePathSyntax;
        private readonly string _information;

        public PathSyntaxDiagnosticInfo(bool isAvailablePathSyntax, string information)
        {
            _isAvailablePathSyntax = isAvailablePathSyntax;
            _information = information;
        }

        public bool IsAvailablePathSyntax
        {
            get { return _isAvailablePathSyntax; }
        }

        public string Information
        {
            get { return _information; }
        }
    }
}
