/*
 * Binds the base compiler to C#: each override creates a new CSharpCodeProvider per call and
 * passes it, with the source text, to the matching base Compile overload.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;

namespace Velvotec.Libraries.CodeDom
{
    public class CSharpCodeCompiler : CodeCompiler
    {
        public override Assembly Compile(string aSourceCode)
        {
            return Compile(new CSharpCodeProvider(), aSourceCode);
        }

        public override Assembly Compile(string aSourceCode, Collections.List<String> someReferenceFilePaths)
        {
            return Compile(new CSharpCodeProvider(), aSourceCode, someReferenceFilePaths);
        }
    }
}
