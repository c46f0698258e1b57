using System;
using System.Globalization;

using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMSystemData
{
	/// <summary>
	/// エラー抽出ファイル(ErrorTransfer.csv)オブジェクト
	/// </summary>
	internal class ErrorFileObject
	{
		#region フィールド
		/// <summary>
		/// One field per column of a row in the error file, columns 0 to 11 in declaration order.
		/// </summary>
		private string errorCode;
		private string errorNum;
		private string errorNum2;
		private string errorName;
		private string operation;
		private string errorContent;
		private string errorNameJa;
		private string operationJa;
		private string errorContentJa;
		private string errorNameZh;
		private string operationZh;
		private string errorContentZh;
		#endregion


		#region プロパティ
		/// <summary>
		/// エラー番号
		/// </summary>
		public string ErrorCode
		{
			get { return this.errorCode; }
			set { this.errorCode = value; }
		}

		/// <summary>
		/// エラーコード
		/// </summary>
		public string ErrorNum
		{
			get { return this.errorNum; }
			set { this.errorNum = value; }
		}

		/// <summary>
		/// エラーコード
		/// </summary>
		public string ErrorNum2
		{
			get { return this.errorNum2; }
			set { this.errorNum2 = value; }
		}

		/// <summary>
		/// エラー名称
		/// ※カルチャ設定に合わせて返却する
		/// </summary>
		public string ErrorName
		{
			get
			{
				// The culture is refreshed from the project side, so a later culture change is
				// reflected by this getter.
				this.cultureInfo = ComponentManager.Singleton.EffectiveCulture;
				if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("ja"))
				{
					// 日本語での設定
					return this.errorNameJa;
				}
				else if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("zh-CHS"))
				{
					// 中国での設定
					return this.errorNameZh;
				}
				else
				{
					// Any language other than "ja" or "zh-CHS" falls back to the English column.
					return this.errorName;
				}
			}
			// The setter writes only the English field; the Japanese and Chinese texts have their
			// own properties.
			set { this.errorName = value; }
		}

		/// <summary>
		/// 操作
		/// ※カルチャ設定に合わせて返却する
		/// </summary>
		public string Operation
		{
			get
			{
				// プロジェクト側からカルチャを取得する
				this.cultureInfo = ComponentManager.Singleton.EffectiveCulture;
				if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("ja"))
				{
					// 日本語での設定
					return this.operationJa;
				}
				else if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("zh-CHS"))
				{
					// 中国での設定
					return this.operationZh;
				}
				else
				{
					return this.operation;
				}

			}
			set { this.operation = value; }
		}

		/// <summary>
		/// エラー内容
		/// ※カルチャ設定に合わせて返却する
		/// </summary>
		public string ErrorContent
		{
			get
			{
				// プロジェクト側からカルチャを取得する
				this.cultureInfo = _3S.ElreVia.Core.Components.ComponentManager.Singleton.EffectiveCulture;
				// Like ErrorName and Operation, this getter refreshes the culture first.
				if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("ja"))
				{
					// 日本語での設定
					return this.errorContentJa;
				}
				else if (CultureUtil.GetLanguageName(this.cultureInfo).Equals("zh-CHS"))
				{
					// 中国での設定
					return this.errorContentZh;
				}
				else
				{
					return this.errorContent;
				}
			}

			// The setter writes only the English field.
			set { this.errorContent = value; }

		}


		/// <summary>
		/// エラー名称（日本語）
		/// </summary>
		public string ErrorNameJa
		{
			get { return this.errorNameJa; }
			set { this.errorNameJa = value; }
		}

		/// <summary>
		/// 操作（日本語）
		/// </summary>
		public string OperationJa
		{
			get { return this.operationJa; }
			set { this.operationJa = value; }
		}

		/// <summary>
		/// エラー内容（日本語）
		/// </summary>
		public string ErrorContentJa
		{
			get { return this.errorContentJa; }
			set { this.errorContentJa = value; }
		}

		/// <summary>
		/// エラー名称（中国語）
		/// </summary>
		public string ErrorNameZh
		{
			get { return this.errorNameZh; }
			set { this.errorNameZh = value; }
		}

		/// <summary>
		/// 操作（中国語）
		/// </summary>
		public string OperationZh
		{
			get { return this.operationZh; }
			set { this.operationZh = value; }
		}

		/// <summary>
		/// エラー内容（中国語）
		/// </summary>
		public string ErrorContentZh
		{
			get { return this.errorContentZh; }
			set { this.errorContentZh = value; }
		}
		#endregion

		/// <summary>
		/// カルチャ情報
		/// </summary>
		private CultureInfo cultureInfo = ComponentManager.Singleton.EffectiveCulture;
	}
}
