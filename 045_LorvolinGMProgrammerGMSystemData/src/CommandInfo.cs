using _3S.ElreVia.Core.Online;

namespace Lorvolin.GMProgrammer.GMSystemData
{
	/// <summary>
	/// 要求データクラス
	/// </summary>
	public class CommandInfo
	{
		/// <summary>
		/// ベンダーID
		/// </summary>
		private long vendorId;

		/// <summary>
		/// サービスグループ
		/// </summary>
		private long serviceGroup;

		/// <summary>
		/// サービスグループ返送
		/// </summary>
		private long serviceGroupReply;

		/// <summary>
		/// コマンドコード
		/// </summary>
		private int commandCode;

		/// <summary>
		/// 処理の成功/失敗
		/// </summary>
		private bool success = false;

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		private string errMessage;

		/// <summary>
		/// サービスタグ
		/// </summary>
		private IServiceTagReader tag;

		/// <summary>
		/// サービスタグのタグID
		/// </summary>
		private long tagId;

		/// <summary>
		/// タググローバルエラータグID
		/// </summary>
		private readonly int tAGGLOBALERROR = 0xFF7F;                                                   // タググローバルエラータグID [TSV02296]


		/// <summary>
		/// 処理正常終了を意味するエラーコード値
		/// </summary>
		private readonly int eRROK = 0;


		//----------------------------------------------------------

		/// <summary>
		/// 	ベンダーID取得、設定プロパティ
		/// 	</summary>
		public long VendorId
		{
			get
			{
				return vendorId;
			}
			set
			{
				vendorId = value;
			}
		}


		/// <summary>
		/// 	サービスグループ取得、設定プロパティ
		/// 	</summary>
		public long ServiceGroup
		{
			get
			{
				return serviceGroup;
			}
			set
			{
				serviceGroup = value;
			}
		}


		/// <summary>
		/// 	サービスグループ返送取得、設定プロパティ
		/// 	</summary>
		public long ServiceGroupReply
		{
			get
			{
				return serviceGroupReply;
			}
			set
			{
				serviceGroupReply = value;
			}
		}


		/// <summary>
		/// 	コマンドコード取得、設定プロパティ
		/// 	</summary>
		public int CommandCode
		{
			get
			{
				return commandCode;
			}
			set
			{
				commandCode = value;
			}
		}


		/// <summary>
		/// 	処理の成功/失敗取得、設定プロパティ
		/// 	</summary>
		public bool Success
		{
			// False until SendCommand sees a reply tag equal to RESULTOK; SendCommand resets it to
			// false on entry, so a value set by the caller is never kept.
			get
			{
				return success;
			}
			set
			{
				success = value;
			}
		}


		/// <summary>
		/// 	エラーメッセージ取得、設定プロパティ
		/// 	</summary>
		public string ErrMessage
		{
			// Holds either the exception text from SendCommand or the not-supported resource text
			// when the device answers with the global error tag.
			get
			{
				return errMessage;
			}
			set
			{
				errMessage = value;
			}
		}


		/// <summary>
		/// 	サービスタグの取得プロパティ
		/// 	</summary>
		public IServiceTagReader Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}


		/// <summary>
		/// 	サービスタグのタグIDの取得プロパティ
		/// 	</summary>
		public long TagId
		{
			// Not read by SendCommand, which compares each reply tag against the
			// OnlineCommunications tag constants directly.
			get
			{
				return tagId;
			}
			set
			{
				tagId = value;
			}
		}


		/// <summary>
		/// 	タググローバルエラータグIDの取得プロパティ
		/// 	</summary>
		public int TAG_GLOBAL_ERROR                                                                 // 追加 Start [TSV02296]
		{
			// SendCommand compares reply tag IDs with this value and stops reading further tags
			// once it matches.
			get
			{
				return tAGGLOBALERROR;
			}
		}


		/// <summary>
		/// 	処理正常終了を意味するエラーコード値の取得プロパティ
		/// 	</summary>                                                              // 追加 End [TSV02296]
		public int ERR_OK
		{
			get
			{
				return eRROK;
			}
		}


		/// <summary>
		/// バイト配列格納用変数
		/// </summary>
		private byte[] bytes;


		/// <summary>
		/// 	バイト配列格納用変数の取得、設定プロパティ
		/// 	</summary>
		public byte[] Bytes
		{
			// Used in both directions: bytes put here before SendCommand are sent as one data tag,
			// and a data tag in the reply overwrites them with the device data.
			get { return this.bytes; }
			set { this.bytes = value; }
		}


		/// <summary>
		/// PLC時間
		/// </summary>
		private int dataTime;


		/// <summary>
		/// 	PLC時間の取得、設定プロパティ
		/// 	</summary>
		public int DataTime
		{
			get { return this.dataTime; }
			set { this.dataTime = value; }
		}


		/// <summary>
		/// エラー番号
		/// </summary>
		private int errorNum;


		/// <summary>
		/// 	エラー番号の取得、設定プロパティ
		/// 	</summary>
		public int ErrorNum
		{
			// Filled from the error-number reply tag; AnalyseSystemDataCode returns an empty list
			// when this is zero.
			get { return this.errorNum; }
			set { this.errorNum = value; }
		}


		/// <summary>
		/// PLC時間（DateTime）
		/// </summary>
		private System.DateTime plcDateTime;


		/// <summary>
		/// 	PLC時間の取得、設定プロパティ
		/// 	</summary>
		public System.DateTime PlcDateTime
		{
			// Copied unchanged into StatusInfo by AnalyseCode.
			get { return this.plcDateTime; }
			set { this.plcDateTime = value; }
		}

	}
}
