#region Using

using System;

#endregion

namespace Lorvolin.GMProgrammer.GMSystemData
{
	/// <summary>
	/// 状態モニタの情報クラス
	/// </summary>
	public class StatusInfo
	{
		#region プロパティ
		/// <summary>
		/// PLCから受信した時刻を格納
		/// </summary>
		private DateTime plcDateTime;

		/// <summary>
		/// 状態モニタ.エラー名称
		/// </summary>
		private string errorName;

		/// <summary>
		/// 状態モニタ.操作
		/// </summary>
		private string operation;

		/// <summary>
		/// 状態モニタ.エラー番号
		/// </summary>
		private string errorNum;

		/// <summary>
		/// 状態モニタ.詳細
		/// </summary>
		private string explain;

		/// <summary>
		/// プロパティ：PlcDateTime
		/// </summary>
		/// <value>PlcDateTime</value>
		/// <returns>PlcDateTime</returns>
		public DateTime PlcDateTime
		{
			// Set from CommandInfo.PlcDateTime, not from the record times.
			get { return this.plcDateTime; }
			set { this.plcDateTime = value; }
		}

		/// <summary>
		/// プロパティ：ErrorName
		/// </summary>
		/// <value>ErrorName</value>
		/// <returns>ErrorName</returns>
		public string ErrorName
		{
			get { return this.errorName; }
			set { this.errorName = value; }
		}

		/// <summary>
		/// プロパティ：Operation
		/// </summary>
		/// <value>Operation</value>
		/// <returns>Operation</returns>
		public string Operation
		{
			get { return this.operation; }
			set { this.operation = value; }
		}

		/// <summary>
		/// プロパティ：ErrorNum
		/// </summary>
		/// <value>ErrorNum</value>
		/// <returns>ErrorNum</returns>
		public string ErrorNum
		{
			get { return this.errorNum; }
			set { this.errorNum = value; }
		}

		/// <summary>
		/// プロパティ：Explain
		/// </summary>
		/// <value>Explain</value>
		/// <returns>Explain</returns>
		public string Explain
		{
			// Either the raw code split into 8-character groups, or the resource text when no
			// error was found.
			get { return this.explain; }
			set { this.explain = value; }
		}

		/// <summary>
		/// プロパティ：ErrorCode
		/// </summary>
		/// <value>ErrorCode</value>
		/// <returns>ErrorCode</returns>
		public string ErrorCode
		{
			// The 32-character hex code of the record with the smallest nonzero last word; it
			// stays null when there is no such record.
			get { return this.errorCode; }
			set { this.errorCode = value; }
		}
		/// <summary>
		/// E番号
		/// </summary>
		private string errorCode;
		#endregion
	}
}
