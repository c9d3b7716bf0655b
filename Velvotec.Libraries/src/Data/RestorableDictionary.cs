/*
 * A file-backed dictionary keyed by TKey that a subclass seeds with default values and can reset
 * to them. The constructor loads defaults only when the dictionary is still empty after the base
 * constructor. RestoreAll replaces all contents with the defaults, and RestoreValue resets one
 * key. In DEBUG or TEST builds, a self-check makes sure every enum member of TKey has a default
 * and a property of the same name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Velvotec.Libraries.Collections;
using System.Reflection;
using System.Diagnostics;

namespace Velvotec.Libraries.Data
{
	/// <summary>
	/// 復元可能な、永続ディクショナリの機能を提供する抽象クラスです。
	/// </summary>
	/// <typeparam name="TKey">
	/// ディクショナリ内のキーの型を指定します。
	/// </typeparam>
	/// <exclude/>
	public abstract class RestorableDictionary<TKey>
		: StoragebleDictionary<TKey>
	{
		#region Abstract Properties

		/// <summary>
		/// 派生クラスで実装される場合に、このディクショナリの既定値を保持するインスタンスを取得します。
		/// </summary>
		/// <value>
		/// このディクショナリの既定値を保持するディクショナリです。キーと値の型は
		/// このクラスのキーと値と同じ型である必要があります。
		/// </value>
		protected abstract Dictionary<TKey, object> DefaultDictionary { get; }

		#endregion // Abstract Properties


		#region Instance conctructor

		/// <summary>
		/// <see cref="RestorableDictionary&lt;KeyType&gt;"/> クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="aFileInfo">
		/// ディクショナリを格納する情報を含むファイルです。
		/// </param>
		public RestorableDictionary(FileInfo aFileInfo)
			: base(aFileInfo)
		{
			// Contents already present after the base constructor are kept, not overwritten.
			if (0 == this.Count)
			{
				// The overridden DefaultDictionary runs before the derived constructor body, so it
				// can rely on field initializers but not on values assigned in that body.
				this.Apply(this.DefaultDictionary);
			}

			// Because of the Conditional attributes, this call is compiled away unless DEBUG or
			// TEST is defined.
			SelfDiagnose();
		}

		#endregion // Instance conctructor


		#region Methods

		/// <summary>
		/// 全ての設定を規定値に戻します。
		/// </summary>
		public void RestoreAll()
		{
			// Keys that are not in the defaults are removed, because Apply clears the dictionary
			// first.
			this.Apply(this.DefaultDictionary);
		}

		/// <summary>
		/// 全ての設定から指定したキーの設定を規定値に戻します。
		/// </summary>
		/// <param name="aKey">
		/// 規定値に戻す設定のキーです。
		/// </param>
		public void RestoreValue(TKey aKey)
		{
			// Throws KeyNotFoundException if the defaults have no entry for the key.
			this[aKey] = this.DefaultDictionary[aKey];
		}

		#endregion // Methods



		#region Private methods

		/// <summary>
		/// 指定されたディクショナリーをこのディクショナリーにコピーします。
		/// </summary>
		/// <param name="aSourceDictionary">
		/// コピー元のディクショナリーです。
		/// </param>
		private void Apply(IEnumerable<KeyValuePair<TKey, object>> aSourceDictionary)
		{
			if (ObjectExtender.IsNull(aSourceDictionary))
				throw new ArgumentNullException("aSourceDictionary");

			// Clearing first makes the result match the source exactly.
			this.Clear();

			foreach (KeyValuePair<TKey, object> setting in aSourceDictionary)
			{
				this[setting.Key] = setting.Value;
			}
		}

		/// <summary>
		/// 初期化時の自己診断を行います。
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// 自己診断の結果、不整合が見つかった場合にスローされます。
		/// </exception>
		[Conditional("TEST"), Conditional("DEBUG")]
		private void SelfDiagnose()
		{
			StringBuilder notDefinedSettingsBuilder = new StringBuilder();
			StringBuilder notMadePropertiesBuilder = new StringBuilder();

			Velvotec.Libraries.Collections.List<PropertyInfo> properties = new Velvotec.Libraries.Collections.List<PropertyInfo>(GetType().GetProperties());

			// Only enum keys are checked, since the base type of an enum is System.Enum.
			if (typeof(TKey).BaseType == typeof(Enum))
			{
				Array settingkeys = Enum.GetValues(typeof(TKey));

				foreach (TKey settingKey in settingkeys)
				{
					object defaultValue;
					// A missing key and a null default are both reported as undefined.
					this.DefaultDictionary.TryGetValue(settingKey, out defaultValue);
					if (null == defaultValue)
					{
						notDefinedSettingsBuilder.AppendLine("    " + settingKey + " のキーが設定されてぁEせん。");
						notDefinedSettingsBuilder.AppendLine("                   ( コピー用 )");
						notDefinedSettingsBuilder.AppendLine("\t\t\t\t\t_defaultDictionary[ " + settingKey + " ] = ;");
						notDefinedSettingsBuilder.AppendLine();
					}

					// Property names are matched to enum member names ignoring case.
					if (false == properties.Contains(aPropertyInfo =>
						aPropertyInfo.Name.ToLower() == settingKey.ToString().ToLower()))
					{
						notMadePropertiesBuilder.AppendLine("    " + settingKey + " に対応するプロパティが作成されていません。");
					}
				}

				// Every mismatch is collected before throwing, so one exception reports them all.
				if (0 < notDefinedSettingsBuilder.Length + notMadePropertiesBuilder.Length)
				{
					StringBuilder errorMsg = new StringBuilder();
					errorMsg.AppendLine(Environment.NewLine + Environment.NewLine + "* " + GetType().FullName + " クラスの初期化時の自己診断により以下E不整合が見つかりました。");
					errorMsg.AppendLine();

					if (0 < notDefinedSettingsBuilder.Length)
					{
						errorMsg.AppendLine("* DefaultDictionary プロパティ?E:" +
							Environment.NewLine + Environment.NewLine + notDefinedSettingsBuilder);
					}

					if (0 < notMadePropertiesBuilder.Length)
					{
						errorMsg.AppendLine("* " + GetType().Name + " クラス?E:" +
							Environment.NewLine + Environment.NewLine + notMadePropertiesBuilder);
					}

					// Thrown from the constructor, so a mismatched subclass cannot be created in
					// debug builds.
					throw new InvalidOperationException(errorMsg.ToString());
				}
			}
		}

		#endregion // Private methods

	}
}
