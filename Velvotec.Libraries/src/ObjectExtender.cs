/*
 * Extension methods on any object: null and equality checks, a display string that puts fixed
 * placeholder text in place of null or blank values, a check for built-in primitive types, and
 * writing an object to a file. Binary serialization is handed to BinarySerializeUtility. SOAP
 * serialization runs in memory: the formatter writes the object into a MemoryStream, the stream is
 * read back as text, an XML declaration is put in front, and the result is parsed as an
 * XmlDocument before its markup is stored as the file's text. The temporary-file variants create a
 * temporary file first and then pass its path to the matching serializer.
 */
using System;


namespace Velvotec.Libraries {

  public static class ObjectExtender {

    /// <summary>
    /// 文字列を返します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <returns></returns>
    public static string String(this object anObject) {

      //空を返します。
      if (anObject == null) {
        // A null object gives fixed placeholder text instead of null, so callers can always
        // concatenate the result.
        return "null参照";
      }

      //文字列に空白だった場合は、空のみの文字列を返します。
      if (anObject.ToString().Trim() == "") {
        // ToString is trimmed only for this test, so an object whose text is "   " or "" gives a
        // second placeholder, while "  a " is returned untrimmed.
        return "空";
      }

      return anObject.ToString();
    }

    /// <summary>
    /// 指定されたインスタンスが、対象オブジェクトの参照インスタンスであるか判定します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <param name="aTargetObject"></param>
    /// <returns>インスタンスであれば true 、そうでなければ false 。</returns>
    public static bool Is(this object anObject, object aTargetObject) {
      //インスタンス間で同じnull参照をしているか
      if (anObject == null && aTargetObject == null) {
        return true;
      }

      //存在するか
      if (anObject == null || aTargetObject == null) {
        return false;
      }

      // Equals is used, not ReferenceEquals, so a type that overrides Equals decides the result;
      // for example boxed 5 and 5 give true even though they are separate boxes.
      return anObject.Equals(aTargetObject);
    }

    /// <summary>
    /// 指定されたインスタンスが、対象オブジェクトの参照とインスタンスでないか判定します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <param name="aTargetObject"></param>
    /// <returns>インスタンスでない場合は True 、そうであれば False 。</returns>
    public static bool IsNot(this object anObject, object aTargetObject) {
      // This can be called on a null receiver because Is handles the null cases first; two nulls
      // give false here.
      return anObject.Is(aTargetObject) == false;
    }

    /// <summary>
    /// このオブジェクトが生成されているか否かを返します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <returns></returns>
    public static bool IsCreated(this object anObject) {
      return !(anObject == null);
    }

    /// <summary>
    /// 対象のオブジェクトが基本型の型であるかを判定します。
    /// System.String型もC#では基本型の扱いになりますので、その点を注意してください。
    /// </summary>
    /// <remarks>
    /// Microsoft社のガイドライン「型設計のガイドライン」から、System.String型は基本型はないように思える。
    /// 基本 (プリミティブ) 型 ； 
    /// この型は言語のコンパイラによって特別処理され、
    /// Object はこの型をフィールド、引数、およびローカル変数リテラルの直接値で表すことができます。
    /// 一般的に、ハードウェアは基本型の値を直接サポートします。
    /// C#では、基本 型は、 事前定義されており、特定の形式を使用してリテラル値で表現することができます。
    /// </remarks>
    /// <param name="aTargetObject"></param>
    /// <returns></returns>
    public static bool IsBaseType(this object aTargetObject) {
      if (aTargetObject.IsNull()) {
        // Null is rejected because the is-checks below would just give false and hide the missing
        // argument.
        throw new ArgumentNullException("aTargetObject");
      }

      // Only these fourteen types count, so DateTime, enums, IntPtr and other structs give false,
      // while string gives true.
      return aTargetObject is System.String
        || aTargetObject is System.Byte
        || aTargetObject is System.SByte
        || aTargetObject is System.Int16
        || aTargetObject is System.Int32
        || aTargetObject is System.Int64
        || aTargetObject is System.UInt16
        || aTargetObject is System.UInt32
        || aTargetObject is System.UInt64
        || aTargetObject is System.Single
        || aTargetObject is System.Double
        || aTargetObject is System.Char
        || aTargetObject is System.Boolean
        || aTargetObject is System.Decimal;

    }

    /// <summary>
    /// このインスタンスの現在の型を System.Type で表すオブジェクトを返します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <returns></returns>
    public static System.Type Type(this object anObject) {
      if (anObject.IsNull()) {
        throw new ArgumentNullException("anObject");
      }

      return anObject.GetType();
    }

    /// <summary>
    /// オブジェクトが生成されているかを判定します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <returns>参照が制定した空であれば true、空でなければ、false。</returns>
    public static bool IsNull(this object anObject) {
      return anObject == null;
    }

    /// <summary>
    /// オブジェクトが生成されているかを判定します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <returns>インスタンスメモリが生成されて、存在していれば、true、存在していない場合は、falseを返します。</returns>
    public static bool InstanceCreated(this object anObject) {
      return !(anObject == null);
    }

    /// <summary>
    /// オブジェクトが null 参照でないかを判定します。
    /// </summary>
    public static bool IsNotNull(this object anObject) {
      return anObject != null;
    }


    /// <summary>
    /// オブジェクトをバイナリシリアル化を行いファイルへ出力します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <param name="aFilePath"></param>
    public static void SerializeByBinary(this object anObject, string aFilePath) {
      Velvotec.Libraries.Runtimes.Serialization.BinarySerializeUtility.Serialize(anObject, aFilePath);
    }

    public static IO.File SerializeToTemporaryFileByBinary(this object anObject) {
      Velvotec.Libraries.IO.File 一時ファイル = Velvotec.Libraries.IO.File.CreateTemporaryFile();
      // The explicit string conversion of the temporary File supplies the path given to the binary
      // serializer.
      anObject.SerializeByBinary((string)一時ファイル);

      return 一時ファイル;
    }

    /// <summary>
    /// オブジェクトを SOAP 形式でシリアル化することにより、ファイルストリームへ出力します。
    /// </summary>
    /// <param name="anObject"></param>
    /// <param name="aFilePath"></param>
    /// <exception cref="ArgumentException">シリアル化したオブジェクトの出力先ファイルパスが不正な場合にスローされます。</exception>
    public static void SerializeBySoap(this object anObject, string aFilePath) {
      if (StringExtender.IsNullOrEmpty(aFilePath)) {
        // The message is built with String(), so a null path shows the placeholder text rather
        // than failing during concatenation.
        throw new ArgumentException(aFilePath.String() + "です。", "aFilePath");
      }

      System.Runtime.Serialization.Formatters.Soap.SoapFormatter 整形=
        new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
      using(System.IO.MemoryStream 変換前メモリ=
        new System.IO.MemoryStream()) {//System.IO.MemoryStream クラスは、まず書き込むことから始める必要があります。

        if (anObject is System.Drawing.Font) {
          整形.Serialize(変換前メモリ, anObject as System.Drawing.Font);
        }
        else {
          整形.Serialize(変換前メモリ, anObject);
        }

        // The formatter leaves the position at the end of what it wrote; without this rewind
        // ReadToEnd would return an empty string and LoadXml would fail.
        変換前メモリ.Position = 0;
        using (System.IO.StreamReader ストリーム =
          new System.IO.StreamReader(変換前メモリ)) {
          System.Xml.XmlDocument XMLの文書=
            new System.Xml.XmlDocument();
          // Parsing checks that the SOAP output is well-formed XML, with an XmlException if it is
          // not; OuterXml below writes it back out with the prepended declaration.
          XMLの文書.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8"" ?>" + ストリーム.ReadToEnd());

          Velvotec.Libraries.IO.File 格納ファイル=
            new Velvotec.Libraries.IO.File(aFilePath);
          //保存先にファイルが無い場合は、ファイルを作成する必要がある。
          if (格納ファイル.IsNotExists()) {
            // The file is created first when it does not exist, and only then is its Text
            // assigned.
            格納ファイル.Create();
          }
          格納ファイル.Text = XMLの文書.OuterXml;
        }
      }
    }

    public static IO.File SerializeToTemporaryFileBySoap(this object anObject) {
      Velvotec.Libraries.IO.File 一時ファイル = Velvotec.Libraries.IO.File.CreateTemporaryFile();
      // This passes FullName, where the binary variant uses the string conversion of the File.
      anObject.SerializeBySoap(一時ファイル.FullName);

      return 一時ファイル;
    }
  }
}
