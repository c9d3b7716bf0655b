/*
 * Binds the base compiler to Visual Basic: each override creates a new VBCodeProvider per call and
 * passes it, with the source text, to the matching base Compile overload.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.VisualBasic;

namespace Velvotec.Libraries.CodeDom
{
    public class VisualBasicNetCodeCompiler : CodeCompiler
    {
        public override Assembly Compile(string aSourceCode)
        {
            return Compile(new VBCodeProvider() , aSourceCode);
        }

        public override Assembly Compile(string aSourceCode, Collections.List<String> someReferenceFilePaths)
        {
            return Compile(new VBCodeProvider(), aSourceCode, someReferenceFilePaths);
        }
    }
}
