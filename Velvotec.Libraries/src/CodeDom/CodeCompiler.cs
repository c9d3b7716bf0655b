/*
 * Compiles source text into an in-memory library assembly. Derived classes implement the public
 * Compile overloads by passing their language's CodeDomProvider to the protected ones, and the
 * overload without references passes an empty list. Compile errors become an
 * InvalidOperationException whose message lists every entry.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;

namespace Velvotec.Libraries.CodeDom
{
    /// <summary>
    /// Compiles source code in memory into an assembly through a CodeDomProvider; each derived
    /// class names its language's provider.
    /// </summary>
    public abstract class CodeCompiler
    {
        public abstract Assembly Compile(string aSourceCode);

        public abstract Assembly Compile(string aSourceCode, Collections.List<string> someReferenceFilePaths);

        protected Assembly Compile(CodeDomProvider aProvider, string aSourceCode)
        {
            return Compile(aProvider, aSourceCode, new Collections.List<string>());
        }

        /// <exception cref="InvalidOperationException">The source has compile errors; the message lists them.</exception>
        protected Assembly Compile(CodeDomProvider aProvider, string aSourceCode, Collections.List<string> someReferenceFilePaths)
        {
            if (aProvider == null) { throw new ArgumentNullException("aProvider"); }
            if (someReferenceFilePaths == null) { throw new ArgumentNullException("someReferenceFilePaths"); }

            CompilerParameters parameters = new CompilerParameters();
            // In memory and not executable, so CompiledAssembly returns a library assembly already
            // loaded into the running program.
            parameters.GenerateInMemory = true;
            parameters.GenerateExecutable = false;
            // Paths are added as given, and a reference the compiler cannot find is reported among
            // the compile errors.
            someReferenceFilePaths.ForEach(aPath => parameters.ReferencedAssemblies.Add(aPath));

            CompilerResults results = aProvider.CompileAssemblyFromSource(parameters, aSourceCode);
            // HasErrors ignores warnings, so a compile with only warnings still returns an
            // assembly. When it fails, the loop also lists any warnings.
            if (results.Errors.HasErrors)
            {
                StringBuilder messages = new StringBuilder("コンパイルに失敗しました。");
                foreach (CompilerError error in results.Errors) { messages.AppendLine().Append(error.ToString()); }
                throw new InvalidOperationException(messages.ToString());
            }
            return results.CompiledAssembly;
        }
    }
}
