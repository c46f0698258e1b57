/*
 * Adapts a text list object to ID-based operations: lookup, add, rename, remove and setting
 * default texts. Lookups search the cached _textList row by row. Each change first gets a
 * modifiable object from the object manager, makes it the new cache, edits it and writes it back
 * with SetObject in a finally block, even when the edit throws. Unless built from a copied object,
 * the adapter listens for object modifications and takes in the modified text list that matches it
 * by GUID or by name.
 */
using System;

using _3S.ElreVia.Core.Objects;

using _3S.ElreVia.TextList;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.Textlist
{
	/// <summary>Default implementation of <code>ITextListAdapter</code>.</summary>
	internal sealed class DefaultTextListAdapter : ITextListAdapter
	{
		private ITextListObject _textList;

		/// <summary>
		/// Captured at construction for the modification handler; for a copied object they keep
		/// their default values.
		/// </summary>
		private int _iProjectHandle;
		private Guid _objectGuid;
		private string _stTextlistName;

		internal DefaultTextListAdapter(ITextListObject textList) : this(textList, false)
		{
		}

		/// <summary>
		/// For a copied object no identity is recorded and no modification event is subscribed, so
		/// its cache changes only through this adapter's own edits.
		/// </summary>
		internal DefaultTextListAdapter(ITextListObject textList, bool bTextListIsCopiedObject)
		{
			System.Diagnostics.Debug.Assert( textList != null, "DefaultTextListAdapter needs a valid ITextListObject instance" );

			_textList = textList;
			if (bTextListIsCopiedObject == false)
			{
				_iProjectHandle = _textList.MetaObject.ProjectHandle;
				_objectGuid = _textList.MetaObject.ObjectGuid;
				_stTextlistName =  _textList.MetaObject.Name;

				APEnvironment.ObjectMgr.ObjectModified += new ObjectModifiedEventHandler( OnObjectMgr_ObjectModified );
			}
		}

		/// <summary>
		/// Reacts to modifications of any text list in the same project; a match by GUID or,
		/// failing that, by the name recorded at construction replaces the cache with the read-only
		/// object just fetched, so another list carrying that name also matches.
		/// </summary>
		void OnObjectMgr_ObjectModified(object sender, ObjectModifiedEventArgs e)
		{
			IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(e.ProjectHandle, e.ObjectGuid);
			if ( typeof(ITextListObject).IsAssignableFrom(stub.ObjectType) )
			{
				IMetaObject metaObject = APEnvironment.ObjectMgr.GetObjectToRead(e.ProjectHandle, e.ObjectGuid);
				if ( e.ProjectHandle == _iProjectHandle )
				{
					bool bIsAssociatedToMe = false;
					if (!bIsAssociatedToMe)
					{
						bIsAssociatedToMe = _objectGuid.Equals( e.ObjectGuid ); 
					}

					if (!bIsAssociatedToMe)
					{
						bIsAssociatedToMe = _stTextlistName.Equals( metaObject.Name ); 
					}

					if ( bIsAssociatedToMe )
					{
						_textList = (ITextListObject)metaObject.Object;
					}
				}
			}

		}



		/// <summary>
		/// Linear search by ID from index 0, where the first matching row wins; stID is the
		/// receiver of Equals, so it must not be null. On a miss the outputs are null and -1.
		/// </summary>
		private bool Find( string stID, out ITextListRow textListRow, out int iIndex )
		{
			textListRow = null;
			iIndex = 0;

			int iCount = _textList.Count;
			bool bFound = false;
			while (bFound == false && iIndex < iCount)
			{
				textListRow = _textList.GetTextListRowAt(iIndex);
				if ( stID.Equals( textListRow.ID ) )
				{
					bFound = true;
				}
				else
				{
					++iIndex;
				}
			}

			if (!bFound)
			{
				textListRow = null;
				iIndex = -1;
			}

			return bFound;
		}

		/// <summary>
		/// Inserts at index 0, so new rows come first; it neither checks for an existing ID nor
		/// saves, so callers check with Find or ContainsId and call SetObject afterwards.
		/// </summary>
		public void AddId ( string stID, string stText,  IMetaObject textListToModify )
		{
			System.Diagnostics.Debug.Assert( textListToModify != null, "Need modifiable textlist to add an ID" );

			_textList = (ITextListObject)textListToModify.Object;
			ITextListObject2 textList2 = _textList as ITextListObject2;
			System.Diagnostics.Debug.Assert( textList2 != null, "DefaultTextListAdapter needs an instance of ITextListObject2"  );

			ITextListRow newRow = APEnvironment.CreateTextListRow();
			newRow.ID				= stID;
			newRow.Default			= stText;
			textList2.InsertRow(newRow, 0);
		}

		
		#region TextlistAdapter

		/// <summary>
		/// Every exception from GetObjectToModify is replaced by NonEditableTextListException, so
		/// callers see only that type.
		/// </summary>
		private IMetaObject TextListToModify
		{
			get
			{
				IMetaObject textListToModify = null;

				try
				{
					textListToModify = APEnvironment.ObjectMgr.GetObjectToModify(this._textList.MetaObject.ProjectHandle, this._textList.MetaObject.ObjectGuid);					
				}
				catch 
				{
					throw new NonEditableTextListException();
				}

				return textListToModify;
			}
		}

		public string Name 
			{ get { return _textList.MetaObject.Name; } }
		
		public string TechnicalName 
			{ get { return Name; } }
		
		public bool Available 
			{ get { return true; } }


		public bool ContainsId(string stID)
		{
			ITextListRow row;
			int iIndex;
			return Find( stID, out row, out iIndex );
		}

		/// <summary>
		/// Returns false if the ID already exists; the check runs on the cached list before a
		/// modifiable object is fetched, and the new row gets an empty default text.
		/// </summary>
		public bool AddId(string stID)
		{
			bool bResult = false;

			if ( !this.ContainsId( stID ) )
			{

				IMetaObject textListToModify = this.TextListToModify;

				if (textListToModify != null)
				{
					try
					{
						AddId( stID, string.Empty, textListToModify);
						bResult = true;						
					}
					finally
					{
						APEnvironment.ObjectMgr.SetObject( textListToModify, true, null );
					}					
				}				
			}

			return bResult;
		}

		/// <summary>
		/// Returns false if the ID is absent; the object is still written back in that case.
		/// </summary>
		public bool RemoveId(string stID)
		{
			bool bResult = false;

			IMetaObject textListToModify = this.TextListToModify;

			if (textListToModify != null)
			{
				_textList = (ITextListObject)textListToModify.Object;
				try
				{
					ITextListRow row;
					int iIndex;
					if ( Find( stID, out row, out iIndex ) )
					{
						_textList.RemoveRow( iIndex );
						bResult = true;
					}					
				}
				finally
				{
					APEnvironment.ObjectMgr.SetObject( textListToModify, true, null );
				}					
			}				

			return bResult;
		}

		/// <summary>
		/// Renames only the first row with stOldID and does not check whether stNewID is already in
		/// use.
		/// </summary>
		public bool RenameId(string stOldID, string stNewID)
		{
			bool bResult = false;

			IMetaObject textListToModify = this.TextListToModify;

			if (textListToModify != null)
			{
				_textList = (ITextListObject)textListToModify.Object;
				try
				{
					ITextListRow row;
					int iIndex;
					if ( Find( stOldID, out row, out iIndex ) )
					{
						row.ID = stNewID;
						bResult = true;
					}					
				}
				finally
				{
					APEnvironment.ObjectMgr.SetObject( textListToModify, true, null );
				}					
			}				

			return bResult;
		}

		/// <summary>
		/// Updates the text of an existing row or inserts a new row for an unknown ID; after
		/// insertion the second Find locates the new row and assigns the same text again.
		/// </summary>
		public void SetText(string stID, string stText)
		{
			IMetaObject textListToModify = this.TextListToModify;

			if ( textListToModify != null )
			{
				_textList = (ITextListObject)textListToModify.Object;
				try
				{
					ITextListRow row;
					int iIndex;
					if ( Find( stID, out row, out iIndex ) )
					{
						row.Default = stText;
					}
					else 
					{
						AddId( stID, stText, textListToModify );
						if ( Find( stID, out row, out iIndex ) )
						{
							row.Default = stText;
						}
					}					
				}
				finally
				{
					APEnvironment.ObjectMgr.SetObject( textListToModify, true, null );
				}								
			}
		}

		/// <summary>
		/// Never returns null: an unknown ID yields a NonExistingTextListRow built from that ID.
		/// </summary>
		public ITextListRowAdapter GetText(string stID)
		{
			ITextListRow row;
			int iIndex;
			if ( Find( stID, out row, out iIndex ) )
			{
				return new DefaultTextListRowAdapter( row );
			}
			else
			{
				return new NonExistingTextListRow( stID );
			}
		}
		
		public ITextListObject TextListObject
			{ get { return _textList; } }

		#endregion
		
	}
}
