using System;
using Velvotec.Libraries;


namespace Velvotec.Libraries.Reflection
{
	#region スコープ種別

	/// <summary>
	/// スコープ種別を表します。
	/// <see cref="ScopeKind"/>
	/// </summary>
	public enum ScopeKind
	{
		/// <summary>
		/// なし。
		/// </summary>
		None = 0x0,
		/// <summary>
		/// パブリック。
		/// </summary>
		Public = 0x1,
		/// <summary>
		/// インターナル。
		/// </summary>
		Internal = 0x2,
		/// <summary>
		/// プロテクテッド。
		/// </summary>
		Protected = 0x4,
		/// <summary>
		/// プロテクテッドインターナル。
		/// </summary>
		ProtectedInternal = 0x8,
		/// <summary>
		/// プライベート。
		/// </summary>
		Private = 0x10,
	}

	#endregion // スコープ種別


	#region TypeKind

	/// <summary>
	/// 型の種類
	/// </summary>
	public enum TypeKind
	{
		/// <summary>
		/// 値なし
		/// </summary>
		None = 0x0,
		/// <summary>
		/// クラス
		/// </summary>
		Class = 0x1,
		/// <summary>
		/// デリゲート
		/// </summary>
		Delegate = 0x2,
		/// <summary>
		/// 列挙体
		/// </summary>
		Enum = 0x3,
		/// <summary>
		/// 構造体
		/// </summary>
		Struct = 0x4,
		/// <summary>
		/// インターフェース
		/// </summary>
		Interface = 0x5,
	}

	#endregion
}
