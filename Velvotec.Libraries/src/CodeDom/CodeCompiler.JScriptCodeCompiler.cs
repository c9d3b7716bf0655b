/*
 * Binds the base compiler to JScript: each override creates a new JScriptCodeProvider per call and
 * passes it, with the source text, to the matching base Compile overload.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.JScript;

namespace Velvotec.Libraries.CodeDom
{
    public class JScriptCodeCompiler : CodeCompiler
    {
        public override Assembly Compile(string aSourceCode)
        {
            return Compile(new JScriptCodeProvider(), aSourceCode);
        }

        public override Assembly Compile(string aSourceCode, Collections.List<String> someReferenceFilePaths)
        {
            return Compile(new JScriptCodeProvider(), aSourceCode, someReferenceFilePaths);
        }
    }
}
