/*
 * Collects the text lists that belong to one application and turns each one into an in-memory
 * stream with a target path for download. TextListCollector chooses the candidates. In the
 * application's own project these are text lists and containers filtered by parent or owning
 * application. From library projects referenced by the application's library managers it takes
 * every downloadable text list and container, and records the library namespace for each stub.
 * TextListDownloadFilesCollector reads each candidate and dumps a plain text list directly. For a
 * container, each implementation is cloned, its ID and default values are switched, and its row
 * IDs are resolved to integers before the dump. Each resulting stream is appended to the caller's
 * memoryDataFiles list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.LibManObject;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.TextList.SyncDownload
{
    #region class TextListDownloadFilesCollector
    /// <summary>
    /// Methodenansammlung für Dateiensammlung für den Textlist-Download.
    /// </summary>
    internal class TextListDownloadFilesCollector
    {
        /// <summary>
        /// The application stub sets the project that is searched, the application guid used for
        /// filtering and ID parsing, and the key used to ask providers for a preferred encoding.
        /// </summary>
        internal TextListDownloadFilesCollector(IMetaObjectStub mosApp)
        {
            _mosApp = mosApp;
        }

        /// <summary>
        /// Methode für die Sammlung der Dateien für den generischen Download der internen Dateien.
        /// </summary>
        /// <param name="files">Liste von Datei-Infos zum Download.</param>
        /// <param name="memoryDataFiles">Liste von Projektdaten im Speicher.</param>
        internal void CollectTextListDownloadFiles(List<string> files, List<TextListDownloadBase.MemoryDataFile> memoryDataFiles)
        {
            // Only text lists from referenced libraries get an entry in this dictionary, so text
            // lists from the application's own project end up with an empty namespace below.
            Dictionary<IMetaObjectStub, string> dicTextLists = new Dictionary<IMetaObjectStub, string>();
            TextListCollector textListCollector = new TextListCollector(_mosApp);
            List<IMetaObjectStub> alMosTextLists = textListCollector.GetAllTextLists(dicTextLists);

            foreach (IMetaObjectStub mos in alMosTextLists)
            {
                IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid);
                string stNameSpace = string.Empty;
                if (dicTextLists.ContainsKey(mos))
                    stNameSpace = dicTextLists[mos];
                // An object that is neither a text list nor a container is skipped without any
                // message.
                ITextListObject textList = mo.Object as ITextListObject;
                if (textList != null)
                {
                    CollectFilesFromTextlist(memoryDataFiles, textList, null, stNameSpace);
                }
                else
                {
                    ITextListObjectContainer textListObjectContainer = mo.Object as ITextListObjectContainer;
                    if (textListObjectContainer != null)
                    {
                        CollectFilesFromTextListObjectContainer(memoryDataFiles, textListObjectContainer, stNameSpace);
                    }
                }
            }
        }

        /// <summary>
        /// Listet Container-Kinder auf und verarbeitet deren Inhalt.
        /// </summary>
        /// <param name="memoryDataFiles">Liste der Kinder-TextListen.</param>
        /// <param name="textListObjectContainer">Container für TextListen.</param>
        /// <param name="stNameSpace">NameSpace des Containers.</param>
        private void CollectFilesFromTextListObjectContainer(List<TextListDownloadBase.MemoryDataFile> memoryDataFiles, ITextListObjectContainer textListObjectContainer, string stNameSpace)
        {
            // Each implementation is handled through a clone of its text list with a cloned meta
            // object attached. If either clone is not of the expected type, that implementation is
            // skipped.
            foreach (ITextListObjectImplementation impl in textListObjectContainer.TextListObjectImplementations)
            {
                ITextListObject textList = impl.TextListObject.Clone() as ITextListObject;
                if (textList != null)
                {
                    textList.MetaObject = impl.TextListObject.MetaObject.Clone() as IMetaObject;
                    if (textList.MetaObject != null)
                    {
                        // The switch runs before ParseIDValue, so the ID parsing sees the row IDs
                        // as they are after the switch.
                        TextListDownloadUtilities.SwitchIdAndDefaultValues(textList);
                        ParseIDValue(textList, impl.TextListName);
                        // Container entries pass the implementation name to GetTextListPath, while
                        // plain text lists pass null.
                        CollectFilesFromTextlist(memoryDataFiles, textList, impl.TextListName, stNameSpace);
                    }
                }
            }
        }

        /// <summary>
        /// Serialisiert die TextList-Daten in einen Stream-Puffer und verarbeitet diesen in der eigentliche Downloadprozedur.
        /// </summary>
        /// <param name="memoryDataFiles">Liste mit Downloaddaten.</param>
        /// <param name="textList">TextlistObjekt.</param>
        /// <param name="stNameSpace">NameSpace des Objektes.</param>
        private void CollectFilesFromTextlist(List<TextListDownloadBase.MemoryDataFile> memoryDataFiles, ITextListObject textList, string stTextListName, string stNameSpace)
        {
            // Besides memoryDataFiles and textList, stTextListName may be null, which is how a
            // plain text list is marked.
            Debug.Assert(memoryDataFiles != null, "memoryDataFiles != null");
            Debug.Assert(textList != null, "textList != null");

            string stPath = TextListDownloadUtilities.GetTextListPath(textList, stTextListName, stNameSpace);

            Stream stream = null;
            try
            {
                // The stream outlives this method. It is handed to MemoryDataFile, and the
                // download code disposes those streams in its finally block, so the writer is only
                // flushed here and not closed.
                stream = new ChunkedMemoryStream();

                StreamWriter writer = null;
                // UTF-16 is the default; the compile option and then the providers may replace it.
                Encoding encoding = Encoding.Unicode;

                ILMCompileOptions compileOptions = APEnvironment.LMServiceProvider.ConfigurationService.CompileOptions;
                // The UTF8Encoding property is looked up by reflection. If the compile options
                // type has no such bool property, pi is null and UTF-16 is kept.
                PropertyInfo pi = compileOptions.GetType().GetProperty("UTF8Encoding", typeof(bool));
                if (pi != null && Convert.ToBoolean(pi.GetValue(compileOptions)))
                    encoding = Encoding.UTF8;
                try
                {
                    if (CachedProvider != null)
                    {
                        // preferredEncoding is passed by ref through every provider, and each
                        // provider that reports a preference overwrites encoding, so the last such
                        // provider wins over both UTF-16 and UTF-8.
                        Encoding preferredEncoding = null;
                        foreach (ITextListFileDownloadProvider itp in CachedProvider)
                        {
                            // prueft ob eine bevorzugte Codierung für die Applikation vorhanden ist.
                            if (itp.HasPreferredEncodingForApplication(_mosApp.ObjectGuid, ref preferredEncoding))
                                encoding = preferredEncoding;
                        }
                    }
                    
                    writer = new StreamWriter(stream, encoding);
                    ITextListObject4 textListObject4 = textList as ITextListObject4;
                    // Text lists that implement ITextListObject4 are dumped with ';' as separator;
                    // all others use the plain Dump.
                    if (textListObject4 != null)
                        textListObject4.Dump(writer, ';');
                    else
                        textList.Dump(writer);
                    // Flushing the writer pushes its buffered, encoded characters into the stream
                    // before the stream is stored.
                    writer.Flush();
                    stream.Flush();
                    if (!(stream is ChunkedMemoryStream))
                    {
                        writer.Close();
                        stream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Errors while writing are only traced. The stream was already created, so it
                    // is still added below, possibly only partly filled.
                    Debug.WriteLine(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

            // The stream is null only if creating the ChunkedMemoryStream itself failed; in that
            // case no entry is added for this text list.
            if (stream != null)
                memoryDataFiles.Add(new TextListDownloadBase.MemoryDataFile(stPath, stream));
        }

        /// <summary>
        /// Weist der TextList die Id-Werte zu 
        /// </summary>
        /// <param name="textList">Aktuelle Textliste</param>
        /// <param name="stTextListName">Textlistenname</param>
        internal void ParseIDValue(ITextListObject textList, string stTextListName)
        {
            ICompileUtilities compileUtilities;
            IScope scGlobal;
            ISignature sig;
            // The application guid, not a text list guid, is the context for compiling the ID
            // expressions.
            Guid gdTextList = _mosApp.ObjectGuid;

            // If no compile utilities, global scope or signature can be obtained for this text
            // list name, all row IDs stay as they are.
            if (!TextListDownloadUtilities.GetCompileUtilities(stTextListName, gdTextList, out compileUtilities, out scGlobal, out sig))
                return;

            // The counter starts at -1 so that the first empty ID becomes "0". An empty ID
            // continues from the last numbered row: for row IDs "", "", "10", "" the result is
            // "0", "1", "10", "11".
            long id = -1;
            
            for (int iLine = 0; iLine < textList.Count; iLine++)
            {
                ITextListRow row = textList.GetTextListRowAt(iLine);
                if (String.IsNullOrEmpty(row.ID))
                {
                    row.ID = (++id).ToString(); 
                }
                else
                {
                    IEnumerable<IMessage> messages;
                    // Each non-empty ID is parsed and typed as an expression within the signature
                    // found above.
                    IExpression5 exp = compileUtilities.ParseAndTypifyExpression(gdTextList, row.ID, sig.Id, out messages) as IExpression5;

                    if (messages != null)
                    {
                        foreach (IMessage message in messages)
                        {
                            // The first error or fatal error stops the whole pass. Rows before it
                            // keep their rewritten IDs, and this row and all later rows keep their
                            // original text.
                            if (message.Severity == Severity.Error || message.Severity == Severity.FatalError)
                                return;
                        }
                    }

                    // The returned value becomes the base for the next empty ID.
                    id = CheckLiteralValue(exp, row, scGlobal, id);
                }
            }
        }

        /// <summary>
        /// Prüft den Literal-Wert und speichert ihn im entsprechenden Feld
        /// </summary>
        /// <param name="exp">Id-Expression</param>
        /// <param name="row">Textlisten-Zeile</param>
        /// <param name="scGlobal">Globale Scope</param>
        /// <param name="id">Id-Deklaration</param>
        /// <returns></returns>
        private long CheckLiteralValue(IExpression5 exp, ITextListRow row, IScope scGlobal, long id)
        {
            // The literal value is evaluated in the global scope. Only signed and unsigned integer
            // literals are written back; any other kind leaves both row.ID and the counter
            // unchanged.
            ILiteralValue lit = exp.Literal(scGlobal);
            switch (lit.KindOf)
            {
                case KindOfLiteral.SignedInteger:
                    long lValue;
                    lit.GetSignedLong(out lValue);
                    // For example, an ID expression whose literal is 16 sets row.ID to "16" and
                    // makes the next empty ID "17".
                    id = lValue;
                    row.ID = id.ToString();
                    break;

                case KindOfLiteral.UnsignedInteger:
                    ulong ulValue;
                    lit.GetUnsignedLong(out ulValue);
                    // The cast uses the default unchecked conversion, so unsigned values above
                    // long.MaxValue become negative.
                    id = (long)(ulValue);
                    row.ID = id.ToString();
                    break;
            }
            return id;
        }

        /// <summary>
        /// Lädt alle Provider einmalig.
        /// </summary>
        private IEnumerable<ITextListFileDownloadProvider> CachedProvider
        {
            // The providers are created on first use and reused for every later text list of this
            // collector. If creation returns null, it is tried again on the next access.
            get
            {
                if (_chachedProvider == null)
                    _chachedProvider = APEnvironment.CreateTextListFileDownloadProviders();

                return _chachedProvider;
            }
        }

        private readonly IMetaObjectStub _mosApp;
        private IEnumerable<ITextListFileDownloadProvider> _chachedProvider;
    }

    #endregion

    /// <summary>
    /// Methodenansammlung für Datensammlung von Textlist-Objekt.
    /// </summary>
    internal class TextListCollector
    {
        internal TextListCollector(IMetaObjectStub mosApp)
        {
            _mosApp = mosApp;
        }

        /// <summary>
        /// Prüfung ob TextList instanziierbar ist oder der Typ im allgemeinen nicht.
        /// </summary>
        /// <param name="mos">ObjectStub.</param>
        /// <returns></returns>
        private bool IsInstantiatableTextList(IMetaObjectStub mos)
        {
            // Only objects of a text list type whose text list property is
            // ITextListObjectProperty4 with DownloadForApplication set count; a missing property
            // counts as false.
            if (typeof(ITextListObject).IsAssignableFrom(mos.ObjectType))
            {
                ITextListObjectProperty4 textListObjectProperty = mos.GetProperty(TextListDownloadBase.TextListObjectProperty) as ITextListObjectProperty4;
                return textListObjectProperty != null && textListObjectProperty.DownloadForApplication;
            }
            return false;
        }

        /// <summary>
        /// Liefert alle Containerobjekte im Projekt.
        /// </summary>
        /// <param name="alMos">Liste der Projektobjekte.</param>
        internal void GetAllTextListsInProject(List<IMetaObjectStub> alMos)
        {
            // Every object of the application's project is checked against two rules that depend
            // on where the object sits in the tree.
            Guid[] gdObjects = APEnvironment.ObjectMgr.GetAllObjects(_mosApp.ProjectHandle);

            Guid gdApplication = _mosApp.ObjectGuid; // im dem Fall irrelevant ob Applik. oder PlcLogic oder Device !!!

            foreach (Guid gdObject in gdObjects)
            {
                IMetaObjectStub mos = APEnvironment.ObjectMgr.GetMetaObjectStub(_mosApp.ProjectHandle, gdObject);

                // Top-level objects and direct children of the application are accepted as
                // downloadable text lists or as containers.
                if ((mos.ParentObjectGuid == Guid.Empty) || (mos.ParentObjectGuid == gdApplication))
                {
                    if (IsInstantiatableTextList(mos) || typeof(ITextListObjectContainer).IsAssignableFrom(mos.ObjectType))
                    {
                        alMos.Add(mos);
                    }
                }
                else if (IsInstantiatableTextList(mos))
                {
                    // Deeper objects are accepted only as downloadable text lists, and only if
                    // their owning application resolves to this application. An empty guid from
                    // the lookup never matches.
                    Guid gdApplicationOfTextList = ObjectUtilities.GetApplicationGuidOfObject(mos.ProjectHandle, mos.ObjectGuid);
                    if (gdApplicationOfTextList != Guid.Empty && gdApplicationOfTextList == gdApplication)
                    {
                        alMos.Add(mos);
                    }
                }
            }
        }

        /// <summary>
        /// Liefert alle Textlisten der Applikation und der referenzierten Bibliotheken; für Bibliotheks-Textlisten wird der Namespace eingetragen.
        /// </summary>
        /// <param name="dicTextLists">Namespace je Textliste aus einer Bibliothek.</param>
        internal List<IMetaObjectStub> GetAllTextLists(Dictionary<IMetaObjectStub, string> dicTextLists)
        {
            List<IMetaObjectStub> alMos = new List<IMetaObjectStub>();
            GetAllTextListsInProject(alMos);

            List<IObject> allLibManObjsCandidates = new List<IObject>();
            // The project is scanned again, this time for library manager objects, whose
            // referenced libraries supply more text lists.
            foreach (Guid gdObject in APEnvironment.ObjectMgr.GetAllObjects(_mosApp.ProjectHandle))
            {
                IMetaObjectStub mos = APEnvironment.ObjectMgr.GetMetaObjectStub(_mosApp.ProjectHandle, gdObject);
                if (typeof(ILibManObject6).IsAssignableFrom(mos.ObjectType))
                    allLibManObjsCandidates.Add(APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object);
            }
            // Maps a library display name to its dotted namespace.
            Dictionary<string, object> htAllReferencedLibraries = new Dictionary<string, object>();
            CollectAllReferencedLibraries(allLibManObjsCandidates, htAllReferencedLibraries, _mosApp.ObjectGuid);

            foreach (IProject project in APEnvironment.Engine.Projects.Projects)
            {
                object ns;
                // The application's own project is skipped because its text lists were already
                // collected above. Other open projects are used only if their Id is a key in the
                // library map.
                if (project.Handle == _mosApp.ProjectHandle || !htAllReferencedLibraries.TryGetValue(project.Id, out ns))
                    continue;
                foreach (Guid gdObject in APEnvironment.ObjectMgr.GetAllObjects(project.Handle))
                {
                    IMetaObjectStub mos = APEnvironment.ObjectMgr.GetMetaObjectStub(project.Handle, gdObject);
                    // Library projects are not filtered by parent or application; every
                    // downloadable text list and container in them is taken.
                    if (IsInstantiatableTextList(mos) || typeof(ITextListObjectContainer).IsAssignableFrom(mos.ObjectType))
                    {
                        alMos.Add(mos);
                        // The namespace is stored per stub; the indexer overwrites any earlier
                        // entry for the same stub instead of throwing.
                        dicTextLists[mos] = (string)ns;
                    }
                }
            }
            return alMos;
        }

        /// <summary>
        /// Walks from the node up through ParentNode to the root, collecting each item's Namespace,
        /// then reverses the list so the root comes first. For example, namespaces "a" (root), "b"
        /// and "c" (node) give "a.b.c".
        /// </summary>
        private static string GetNamespaceFromNode(ILibManObject6 lmo, ILibManNode lib)
        {
            Debug.Assert(lmo != null, "lmo != null");
            Debug.Assert(lib != null, "");

            List<string> nsparts = new List<string>();
            while (lib != null)
            {
                ILibManItem lmi = lmo.Find(lib.Id);
                Debug.Assert(lmi != null, "lmi != null");
                nsparts.Add(lmi.Namespace);

                lib = lib.ParentNode;
            }
            nsparts.Reverse();
            return string.Join(".", nsparts.ToArray());
        }

        private void CollectAllReferencedLibraries(ILibManObject6 libMan, ILibManNode libmannode, Dictionary<string, object> htAllReferencedLibraries)
        {
            // Nodes that carry a RecursionNode are skipped together with their subtree.
            if (libmannode.RecursionNode != null)
                return; // rekursive Library-Knoten werden bereits berücksichtigt

            if (libmannode.ManagedLibrary != null)
            {
                string stLibName = libmannode.ManagedLibrary.DisplayName;
                // When a display name occurs more than once, the namespace from the first visit is
                // kept, but the children of the later node are still walked.
                if (!htAllReferencedLibraries.ContainsKey(stLibName))
                {
                    string ns = GetNamespaceFromNode(libMan, libmannode);
                    htAllReferencedLibraries.Add(stLibName, ns);
                }

                // Children are only descended into when the node has a managed library.
                foreach (ILibManNode child in libmannode.ChildNodes)
                {
                    CollectAllReferencedLibraries(libMan, child, htAllReferencedLibraries);
                }
            }
        }

        private void CollectAllReferencedLibraries(List<IObject> allLibManObjsCandidates, Dictionary<string, object> htAllReferencedLibraries, Guid gdAppl)
        {
            foreach (IObject obj in allLibManObjsCandidates)
            { 
                // Objekte zu anderen Anwendungen werden nicht berücksichtigt
                if (gdAppl == obj.MetaObject.ParentObjectGuid || Guid.Empty == obj.MetaObject.ParentObjectGuid)
                {
                    ILibManObject6 lmo = obj as ILibManObject6;
                    if (lmo != null)
                    {
                        foreach (ILibManNode libroot in GetLibraryHierarchy(lmo))
                        {
                            CollectAllReferencedLibraries(lmo, libroot, htAllReferencedLibraries);
                        }
                    }
                }
            }
        }

        private IEnumerable<ILibManNode> GetLibraryHierarchy(ILibManObject6 lmo)
        {
            Debug.Assert(lmo != null, "lmo != null");
            // ILibManObject9 offers a compact hierarchy, which is used in place of the full one
            // when available.
            ILibManObject9 lmocandidate = lmo as ILibManObject9;
            if (lmocandidate != null)
                return lmocandidate.GetLibraryHierarchyCompact();
            return lmo.GetLibraryHierarchy();
        }

        private readonly IMetaObjectStub _mosApp;
    }
}
