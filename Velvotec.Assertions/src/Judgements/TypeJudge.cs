/*
 * Judges a System.Type. Boolean properties and methods classify it as numeric, generic, enum,
 * enumerable, value or reference type, or test it for equality and inheritance against another
 * type; a failing check reports a short message through OnFailedInfoChanged. Name and FullName
 * chain into a StringJudge over the type's name under the same TargetName. A null target fails
 * every classification and inheritance check, including the negated ones. Inheritance tests go
 * through TypeUtility using full type names as strings, not Type identity.
 */
using System;

using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements {
  /// <summary>
  /// 型の精査を担当するクラスです。
  /// </summary>
  public class TypeJudge : ObjectJudge {
    private readonly Type _targetType;
    /// <summary>
    /// TypeJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetType">判定対象の型。</param>
    /// <param name="aTargetName">判定対象の名前。</param>
    public TypeJudge ( Type aTargetType ,string aTargetName ) : base( aTargetType ,aTargetName ) {
      _targetType = aTargetType;
    }
    /// <summary>
    /// TypeJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetType">判定対象の型。</param>
    public TypeJudge ( Type aTargetType ) : this( aTargetType ,string.Empty ) {}
    internal TypeJudge ( string aTargetName ) : base( null ,aTargetName ) {}
    
    /// <summary>
    /// 型名の判定を続けます。
    /// </summary>
    public StringJudge Name {
      get {
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          result = new StringJudge( TargetType.Name ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"Name" );
        return result;
      }
    }
    /// <summary>
    /// 名前空間と型名の判定を続けます。
    /// </summary>
    public StringJudge FullName {
      get {
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          // Type.FullName is null for generic type parameters, and such a value becomes a
          // null-target StringJudge whose checks then all fail.
          result = new StringJudge( TargetType.FullName ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"FullName" );
        return result;
      }
    }
    
    /// <summary>
    /// 数値の型ならば真を返します。
    /// </summary>
    public bool IsNumberType {
      get {
        if ( IsNull ) {
          OnFailedInfoChanged( "number type" );
          return false;
        }
        
        // Only these eleven built-in numeric types count, by exact Type equality, so char, bool,
        // Nullable<int> and IntPtr all fail.
        if ( TargetType == typeof( byte ) || TargetType == typeof( sbyte ) || TargetType == typeof( short ) || TargetType == typeof( int ) || TargetType == typeof( long ) || TargetType == typeof( ushort ) || TargetType == typeof( uint ) || TargetType == typeof( ulong ) || TargetType == typeof( float ) || TargetType == typeof( double ) || TargetType == typeof( decimal ) ) {
          return true;
        }
        
        OnFailedInfoChanged( "number type" );
        return false;
      }
    }
    /// <summary>
    /// 総称型ならば真を返します。
    /// </summary>
    public bool IsGenericType {
      get {
        if ( IsNull || ! TargetType.IsGenericType ) {
          OnFailedInfoChanged( "generic type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 列挙値ならば真を返します。
    /// </summary>
    public bool IsEnumType {
      get {
        // Enum is tested through IsNotInheritedOrEqualTo, which reports "not inherited or equal
        // to" when the type does derive from Enum, so a passing IsEnumType still raises that
        // report. A non-enum raises "enum type".
        if ( IsNull || IsNotInheritedOrEqualTo( typeof( Enum ) ) ) {
          OnFailedInfoChanged( "enum type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// foreach で象の解析が可能ならば真を返します。
    /// </summary>
    public bool IsEnumerable {
      get {
        // The interface is passed to TypeUtility by its full name as a string, not as a Type.
        if ( IsNull || ! TypeUtility.IsMountsInterface( TargetType ,"System.Collections.IEnumerable" ) ) {
          OnFailedInfoChanged( "enumerable" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 列挙値ではないならば真を返します。
    /// </summary>
    public bool IsNotEnumType {
      get {
        // IsEnumType is evaluated for its result, so any failure reports it raises also fire here
        // before this property decides.
        if ( IsNull || IsEnumType ) {
          OnFailedInfoChanged( "not enum type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 参照型ならば真を返します。
    /// </summary>
    public bool IsReferenceType {
      get {
        // IsReferenceType and IsNotValueType fail on exactly the same types; only the message
        // differs. Classes and interfaces have IsValueType false, so they pass both.
        if ( IsNull || TargetType.IsValueType ) {
          OnFailedInfoChanged( "reference type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 値型ならば真を返します。
    /// </summary>
    public bool IsValueType {
      get {
        // Enums and structs, including Nullable<T>, have IsValueType true and pass.
        if ( IsNull || ! TargetType.IsValueType ) {
          OnFailedInfoChanged( "value type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 値型ではないならば真を返します。
    /// </summary>
    public bool IsNotValueType {
      get {
        if ( IsNull || TargetType.IsValueType ) {
          OnFailedInfoChanged( "not value type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 参照型ではないならば真を返します。
    /// </summary>
    public bool IsNotReferenceType {
      get {
        // Tests the opposite of IsValueType, so interfaces fail this check as reference types.
        if ( IsNull || ! TargetType.IsValueType ) {
          OnFailedInfoChanged( "not reference type" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 総称型ではないならば真を返します。
    /// </summary>
    public bool IsNotGenericType {
      get {
        // A closed type such as List<int> is still generic, so it fails here just as the open
        // List<> does.
        if ( IsNull || TargetType.IsGenericType ) {
          OnFailedInfoChanged( "not generic type" );
          return false;
        }
        
        return true;
      }
    }
    
    /// <summary>
    /// 判定対象のオブジェクト。
    /// </summary>
    protected Type TargetType {
      get {
        return _targetType;
      }
    }
    /// <summary>
    /// 指定された型ならば真を返します。
    /// </summary>
    /// <param name="anExpectedType">指定された型。</param>
    /// <returns>指定された型ならば真。</returns>
    public bool Is ( Type anExpectedType ) {
      Expects.ForArgument.That( anExpectedType ,"anExpectedType" ).IsNotNull();
      // The comparison is delegated to ObjectJudge.Is once the argument passes its null check.
      return base.Is( anExpectedType );
    }
    /// <summary>
    /// 指定値の型ならば真を返します。
    /// </summary>
    /// <param name="aTargetObject">指定値。</param>
    /// <returns>指定値の型ならば真。</returns>
    public bool IsTypeOf ( object aTargetObject ) {
      Expects.ForArgument.That( aTargetObject ,"aTargetObject" ).InstanceIsCreated();
      // This uses the argument's runtime type, so a boxed 5 is tested against typeof(int).
      return Is( aTargetObject.GetType() );
    }
    
    /// <summary>
    /// 指定された禁止型ではないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedType">禁止型。</param>
    /// <returns>指定された禁止型ではないならば真。</returns>
    public bool IsNot ( Type aProhibitedType ) {
      Expects.ForArgument.That( aProhibitedType ,"aProhibitedType" ).IsNotNull();
      return base.IsNot( aProhibitedType );
    }
    /// <summary>
    /// 指定値の禁止された型ではないならば真を返します。
    /// </summary>
    /// <param name="aTargetObject">指定値。</param>
    /// <returns>指定値の禁止された型ではないならば真。</returns>
    public bool IsNotTypeOf ( object aTargetObject ) {
      Expects.ForArgument.That( aTargetObject ,"aTargetObject" ).IsNotNull();
      return IsNot( aTargetObject.GetType() );
    }
    
    /// <summary>
    /// 指定値の継承元の型または同型ならば真を返します。
    /// </summary>
    /// <param name="aTargetObject">指定値。</param>
    /// <returns>指定値の継承元の型または同型ならば真。</returns>
    public bool IsInheritedOrEqualToTypeOf ( object aTargetObject ) {
      Expects.ForArgument.That( aTargetObject ,"aTargetObject" ).IsNotNull();
      return IsInheritedOrEqualTo( aTargetObject.GetType() );
    }
    /// <summary>
    /// 指定値の継承元の型または同型ならば真を返します。
    /// </summary>
    /// <param name="anExpectedType">指定値。</param>
    /// <returns>指定値の継承元の型または同型ならば真。</returns>
    public bool IsInheritedOrEqualTo ( Type anExpectedType ) {
      Expects.ForArgument.That( anExpectedType ,"anExpectedType" ).IsNotNull();
      // Only anExpectedType.FullName is passed on, so matching is by name; the check succeeds when
      // either TypeUtility.IsInherited or IsMountsInterface accepts that name. For a constructed
      // generic such as List<int>, FullName includes assembly-qualified type arguments.
      if ( IsNull || ! ( TypeUtility.IsInherited( TargetType ,anExpectedType.FullName ) || TypeUtility.IsMountsInterface( TargetType ,anExpectedType.FullName ) ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "inherited or equal to " ,anExpectedType ) );
        return false;
      }
      
      return true;
    }
    
    /// <summary>
    /// 指定値の継承元の型または同型ではないならば真を返します。
    /// </summary>
    /// <param name="aTargetObject">指定値。</param>
    /// <returns>指定値の継承元の型または同型ではないならば真。</returns>
    public bool IsNotInheritedOrEqualToTypeOf ( object aTargetObject ) {
      Expects.ForArgument.That( aTargetObject ,"aTargetObject" ).IsNotNull();
      return IsNotInheritedOrEqualTo( aTargetObject.GetType() );
    }
    /// <summary>
    /// 指定値の継承元の型または同型ではないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedType">指定値。</param>
    /// <returns>指定値の継承元の型または同型ではないならば真。</returns>
    public bool IsNotInheritedOrEqualTo ( Type aProhibitedType ) {
      Expects.ForArgument.That( aProhibitedType ,"aProhibitedType" ).IsNotNull();
      // This applies the same two name-based tests as IsInheritedOrEqualTo. Either one accepting
      // the name, or a null target, makes this check fail.
      if ( IsNull || ( TypeUtility.IsInherited( TargetType ,aProhibitedType.FullName ) || TypeUtility.IsMountsInterface( TargetType ,aProhibitedType.FullName ) ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not inherited or equal to " ,aProhibitedType ) );
        return false;
      }
      
      return true;
    }
  }
}
