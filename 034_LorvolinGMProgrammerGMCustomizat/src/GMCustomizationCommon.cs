/*
 * Builds three read-only lookup tables once, from the host's command manager, and keeps them for
 * the life of the process: a list of category texts, a map from category text to command names to
 * remove, and a map from category text to command names that get a toggle-button icon. Each entry
 * is looked up by a GUID constant, but only the returned display text is stored, so callers must
 * compare against the same text the command manager reports, not against GUIDs. The static
 * constructor fills every table the first time any member of the class is touched, and it assigns
 * CmdManager first because every other initializer reads it. The nested CategoryTable drops
 * categories whose text comes back null and merges lists whose texts coincide, so a missing or
 * repeated category does not throw while the type is being initialized.
 */
using Lorvolin.GMProgrammer.GMCommon;
using System.Collections.Generic;
using _3S.ElreVia;
using _3S.ElreVia.Core;


namespace Lorvolin.GMProgrammer.GMCustomizationDialog
{
    /// <summary>
    /// All state is static readonly and assigned only in the static constructor, so CmdManager can
    /// be declared below it without any ordering issue. Readonly fixes the references, not the
    /// contents: the lists and dictionaries stay mutable, and any caller that edits them changes
    /// what every other caller sees. RemoveCategoryList is a plain List, so a category the host
    /// cannot resolve stays in it as a null entry and it always holds six items. The two maps have
    /// at most 22 and 1 keys, fewer when texts are null or coincide. The category looked up by
    /// GMADDDEVICECATEGORY appears both in RemoveCategoryList and as the only key of
    /// CommandIconSupported.
    /// </summary>
    internal static class GMCustomizationCommon
    {
        /// <summary>
        /// カテゴリ非表示対象リスト
        /// </summary>
        internal static readonly List<string> RemoveCategoryList;

        /// <summary>
        /// カテゴリ別 非表示対象コマンドリスト
        /// </summary>
        internal static readonly Dictionary<string, List<string>> RemoveCommandList;

        /// <summary>
        /// Runs once, before the first access to any static member, so the engine's command manager
        /// must already exist by then. If it does not implement ICommandManager5, the `as` cast
        /// leaves CmdManager null, and every `?.` chain below yields null. RemoveCategoryList then
        /// holds six nulls, and both CategoryTable maps stay empty because null keys are dropped.
        /// Since the fields are readonly, nothing rebuilds them later. The `?.` guards cover only a
        /// null manager or a null category result; command names that come back null are kept
        /// inside their lists. Moving the CmdManager assignment below the tables would build every
        /// table from a null manager.
        /// </summary>
        static GMCustomizationCommon()
        {
            // コマンド情報を取得
            CmdManager = SystemInstances.Engine.CommandManager as ICommandManager5;

            // カテゴリ リストを初期化
            RemoveCategoryList = new List<string>()
            {
                // アラーム設定
                CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYALARMCONFIGURATION)?.Text,
                // イメージプール
                CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYIMAGEPOOL)?.Text,
                // 静的アナリシス
                CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYSTATICANALYSIS)?.Text,
                // GM配置ツール
                CmdManager?.GetCategory(GMProgrammerGuidDefine.GMADDDEVICECATEGORY)?.Text,
                // ビジュアルマネージャ
                CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYVISUALMANAGER)?.Text,
                // データソース
                CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYDATASOURCES)?.Text
            };

            // コマンド非表示対象リスト
            RemoveCommandList = new CategoryTable()
            {
                // しおり
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYBOOKMARKS)?.Text,
                    new List<string>()
                    {
                        // 全てのしおりを削除
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCLEARALLBOOKMARKS),
                        // 次のしおり
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDNEXTBOOKMARK),
                        // 前のしおり
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDPREVIOUSBOOKMARK)
                    }
                },
                // ブレークポイント
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYBREAKPOINTS)?.Text,
                    new List<string>()
                    {
                        // データブレークポイント挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDNEWDATABREAKPOINT)
                    }
                },
                // プロジェクトの参照
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYBROWSEPROJECT)?.Text,
                    new List<string>()
                    {
                        // クラシックビューでの相互参照
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDBROWSECROSSREFERENCESINCLASSICVIEW)
                    }
                },
                // ビルドメニュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYBUILD)?.Text,
                    new List<string>()
                    {
                        // すべてのアプリケーションオブジェクトをチェック
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCHECKALLAPPLICATIONOBJECTS),
                        // ライブラリ整合性のチェック
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCHECKLIBRARYCOMPATIBILITY),
                        // 逆アセンブルファイルの作成
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGENERATEDISASSEMBLYFILE),
                        // ターゲットファイルの作成
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGENERATEHEXFILE),
                        // ランタイムシステムファイルの作成
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGENERATERUNTIMESYSTEMFILES)
                    }
                },
                // CFC
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYCFC)?.Text,
                    new List<string>()
                    {
                        // ランゲージモデルの表示
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCFCVIEWLANGUAGEMODEL)
                    }
                },
                // オンラインメニュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYDEVICECOMMUNICATION)?.Text,
                    new List<string>()
                    {
                        // デバイスからアプリケーションを削除
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDREMOVEAPPLICATIONFROMDEVICE),
                        // デバイスからすべてのアプリケーションを削除
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDREMOVEAPPLICATIONSFROMDEVICE)
                    }
                },
                // デバイスメニュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYDEVICES)?.Text,
                    new List<string>()
                    {
                        // デバイスの状態を認知する
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDACKNOWLEDGEDIAGNOSIS),
                        // ツリーの診断認知
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDACKNOWLEDGEDIAGNOSISSUBTREE),
                        // デバイスを追加
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.GUIDADDVICECOMMAND),
                        // 不足デバイスデスクリプションのダウンロード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDDOWNLOADMISSINGDEVICEDESCRIPTION),
                        // デバイスの書出し
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDEXPORTDEVICE),
                        // EtherCAT ネットワーク設定ファイルの作成
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGENERATEETHERCATXML),
                        // デバイスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTDEVICE),
                        // デバイスの取替え
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDPLUGDEVICE),
                        // PLCパラメータファイルを構成へ読込み
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDREADPLCPARAMETERFILETOCONFIGURATION),
                        // デバイスの上書き
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDUPDATEDEVICE)
                    }
                },
                // FBD/LD/IL
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYFBDLDIL)?.Text,
                    new List<string>()
                    {
                        // 変換オペレータの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTCONVERSIONOPERATOR),
                        // CTDボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTCTDBOX),
                        // CTUボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTCTUBOX),
                        // CTUDボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTCTUDBOX),
                        // DIVボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTDIVBOX),
                        // EQボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTEQBOX),
                        // F_TRIGボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTFTRIGBOX),
                        // GEボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTGEBOX),
                        // GTボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTGTBOX),
                        // LEボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTLEBOX),
                        // LTボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTLTBOX),
                        // MULボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTMULBOX),
                        // NEボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTNEBOX),
                        // R_TRIGボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTRTRIGBOX),
                        // RSボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTRSBOX),
                        // SRボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTSRBOX),
                        // SUBボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTSUBBOX),
                        // TOFボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTTOFBOX),
                        // TONボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTTONBOX),
                        // TPボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTTPBOX),
                        // ランゲージモデルの表示
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDVIEWLANGUAGEMODEL)
                    }
                },
                // ヘルプ
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYHELP)?.Text,
                    new List<string>()
                    {
                        // Automation Alliance ホームページ
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDAUTOMATIONALLIANCEHOMEPAGE),
                        //CODESYSホームページ
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCODESYSHOMEPAGE),
                        // 次の補助レベルへ
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDNEXTLEVEL),
                        // マニュアル
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDMANUAL),
                        // 全コマンドを表示
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDSHOWALLCOMMANDS)
                    }
                },
                // インストール
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYINSTALLATION)?.Text,
                    new List<string>()
                    {
                        // パッケージ マネージャ
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDPACKAGEMANAGER)
                    }
                },
                // ライブラリ管理
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYLIBRARYMANAGER)?.Text,
                    new List<string>()
                    {
                        // 証明書を信頼する
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDTRUSTCERTIFICATE)
                    }
                },
                // オブジェクトメニュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYOBJECTS)?.Text,
                    new List<string>()
                    {
                        // 編集
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDEDITOBJECTWITH),
                        // インポート
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDIMPORT),
                        // 追加
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDOBJECTADD)
                    }
                },
                // オンライン
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYONLINE)?.Text,
                    new List<string>()
                    {
                        // アクティブ アプリケーションを選択...
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCHOOSEACTIVEAPPLICATION),
                        // ログイン
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCONNECTTO),
                        // ブートアプリケーションの作成
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCREATEBOOTAPPLICATION),
                        // ログオフ
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDDISCONNECTFROM),
                        // ファイルダウンロード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDFILEDOWNLOAD),
                        // ファイルアップロード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDFILEUPLOAD),
                        // 全体ダウンロード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDMULTIPLEDOWNLOAD),
                        // オンラインでのプログラム変更
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDONLINECHANGESELECTEDAPPLICATION),
                        // ログページを開く
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDOPENLOGPAGE),
                        // すべてのフォースを解除
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDRELEASEFORCELIST),
                        // シミュレーションモード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDSIMULATION),
                        // ソースダウンロード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDSOURCEDOWNLOAD),
                        // 処理済み例外で実行を停止
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDSTOPEXECUTIONONHANDLEDEXCEPTIONS),
                        // フォースを解除し値を保持
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDUNFORCEANDKEEPALLSELECTEDVALUES),
                        // 全て選択したフォースを解除し元の値へ復帰
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDUNFORCEANDRESTOREALLSELECTEDVALUES),
                        // シンボル定義ファイルを更新
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDUPDATESYMBOLCONFIGURATION),
                        // デバイスの点滅
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDWINK)
                    }
                },
                // GM
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.GMCATEGORY)?.Text,
                    new List<string>()
                    {
                        // はじめてガイド
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINTRODUCTIONGUIDE)
                    }
                },
                // 環境設定
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYPREFERENCES)?.Text,
                    new List<string>()
                    {
                        // インポート/エクスポートオプション
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDIMPORTANDEXPORTOPTIONS)
                    }
                },
                // プロジェクトの多言語化
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYPROJECTLOCALIZATION)?.Text,
                    new List<string>()
                    {
                        // プロジェクトの多言語化を行ないます
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDLOCALIZEPROJECT)
                    }
                },
                // リファクタリング
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYREFACTORING)?.Text,
                    new List<string>()
                    {
                        // 参照ピンの更新
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDUPDATEREFERENCEDPINS)
                    }
                },
                // シーケンシャルファンクションチャート
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYSFC)?.Text,
                    new List<string>()
                    {
                        // ステップボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTSTEP),
                        // ステップボックスを後に挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTSTEPAFTER),
                        // トランジションボックスの挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTTRANSITION),
                        // トランジションボックスを後に挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINSERTTRANSITIONAFTER)
                    }
                },
                // ビュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYVIEW)?.Text,
                    new List<string>()
                    {
                        // クラシック クロスリファレンス
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCLASSICCROSSREFERENCELIST),
                        // オンラインでのメモリ割り付けの設定
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDONLINECHANGEMEMORYRESERVESETTINGS)
                    }
                },
                // ウィンドウメニュー
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYWINDOW)?.Text,
                    new List<string>()
                    {
                        // アクティブでないアプリケーションのすべてのエディタを閉じる
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDCLOSEALLEDITORSOFINACTIVEAPPLICATIONS)
                    }
                },
                // レシピ機能
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYRECIPECOMMANDS)?.Text,
                    new List<string>()
                    {
                        // 変数の追加
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDADDAVARIABLE),
                        // 変数の削除
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDREMOVEVARIABLES)
                    }
                },
                // ビジュアライゼーション
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.CATEGORYVISUALIZATION)?.Text,
                    new List<string>()
                    {
                        // 画面キーボード
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDACTIVEKEYBOARD)
                    }
                }
            };

            //コマンドごとのトグルボタンのアイコン
            CommandIconSupported = new CategoryTable()
            {
                //GM配置ツール
                {
                    CmdManager?.GetCategory(GMProgrammerGuidDefine.GMADDDEVICECATEGORY)?.Text,
                    new List<string>()
                    {
                        // GM配置ツール
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGMADDDEVICE),
                        // デバイス管理
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGMDEVICEMANAGEMENT),
                        // GM挿入
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGMPLUGDEVICE),
                        // ユニット管理
                        CmdManager?.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDGMUNITMANAGEMENT)
                    }
                },
            };
        }

        #region プロパティ

        /// <summary>
        /// コマンドマネージャ
        /// </summary>
        internal static readonly ICommandManager5 CmdManager;

        ///<summary>
        /// コマンドごとのアイコン対象リスト
        /// </summary>
        internal static readonly Dictionary<string, List<string>> CommandIconSupported;

        #endregion

        /// <summary>
        /// Command names by category text; a category the host does not know (no text) is left
        /// out, and two categories with the same text share one entry.
        /// </summary>
        private sealed class CategoryTable : Dictionary<string, List<string>>
        {
            /// <summary>
            /// This method hides Dictionary.Add with the same signature. The collection
            /// initializers in the static constructor call this version because they are written
            /// against `new CategoryTable()`. Once a table is stored in a field typed
            /// Dictionary&lt;string, List&lt;string&gt;&gt;, any further Add through that field
            /// reaches the base method instead. That method throws on a null or repeated key and
            /// does no merging. The commands list is stored by reference, not copied, so the first
            /// list given for a text is the object that later merges for the same text will grow.
            /// </summary>
            internal new void Add(string category, List<string> commands)
            {
                // A null category means the host returned no category for the GUID, or the manager
                // itself is null. The base Add would throw ArgumentNullException on a null key.
                // Inside the static constructor that would surface as a
                // TypeInitializationException on every later access to the class.
                if (category == null)
                {
                    // The whole command list for this category is discarded, including any names
                    // that did resolve. Those commands therefore appear under no key and cannot be
                    // found by a lookup on this table.
                    return;
                }

                // The table is keyed by display text rather than GUID, so two category GUIDs that
                // report the same text reach the same key. The base Add would throw
                // ArgumentException on that repeated key, so the second list has to be merged into
                // the first instead.
                if (this.TryGetValue(category, out List<string> known))
                {
                    // Appends to the stored list in place, keeping order, duplicates and any null
                    // names. For example, if the first category with text T arrives with [x, y]
                    // and a later one with text T arrives with [z], the entry becomes [x, y, z].
                    // The second list object is not referenced by the table afterwards. A null
                    // commands argument would make AddRange throw, but every call in this file
                    // passes a new list.
                    known.AddRange(commands);
                }
                else
                {
                    // This is the first time this text has been seen, so the caller's list becomes
                    // the stored value as is, with no copy and no filtering of null command names.
                    // Later merges for the same text grow this same object.
                    base.Add(category, commands);
                }
            }
        }
    }
}
