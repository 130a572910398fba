using System;
using System.Collections;

namespace Org		
{
	/// <summary> 
	/// <title>CPositions Collection Class</title> 
	/// <version>1.0</version> 
	/// </summary>
	public class CPositions : CollectionBase 
	{
		#region class private data 
		#endregion

		#region class public data 
		#endregion 

		#region class public method
		
		/// <summary>
		/// Constructor
		/// </summary>		
		public CPositions() 
		{ 
		} 

		/// <summary>
		/// Add an CPositions to the collection
		/// </summary>		
		public CPositions(CPositions objs)
		{
			AddRange(objs);
		}

		/// <summary>
		/// Add an Array to the collection
		/// </summary>		
		public CPositions(CPosition[] arrObj)
		{
			AddRange(arrObj);
		}

		/// <summary>
		/// The Indexer
		/// </summary>		
		public CPosition this[int index] 
		{ 
			get 
			{ 
				return ((CPosition)List[index]); 
			} 
		} 

		/// <summary>
		/// Indicate whether an object is in this collection
		/// </summary>		
		public bool Contains(CPosition obj) 
		{ 
			return List.Contains(obj); 
		}

		/// <summary>
		/// Get the index of an object in this collection
		/// </summary>		
		public int IndexOf(CPosition obj) 
		{ 
			return List.IndexOf(obj); 
		} 

		/// <summary>
		/// Add an object to this collection.
		/// </summary>		
		public int Add(CPosition obj) 
		{ 
			return List.Add(obj);
		}

		/// <summary>
		/// Add a collection of objects to this collection.
		/// </summary>		
		public void AddRange(CPositions objs)
		{
			for (int i = 0; i < objs.Count; i++)
			{
				CPosition obj = (CPosition) objs.List[i];
				Add(obj);
			}
		}

		/// <summary>
		/// Add an Array of objects to this collection.
		/// </summary>		
		public void AddRange(CPosition[] arrObj)
		{
			for (int i = 0; i < arrObj.Length; i++)
			{
				CPosition obj = arrObj[i];
				Add(obj);
			}
		}

		/// <summary>
		/// Insert an object to this collection.
		/// </summary>		
		public void Insert(int index, CPosition obj){ List.Insert(index, obj);}
		/// <summary>
		/// Remove an object from this collection.
		/// </summary>		
		public void Remove(CPosition obj){ List.Remove(obj);}

		/// <summary>
		/// Copy an Array of objects to this collection.
		/// </summary>		
		public void CopyTo(CPosition[] arrObj, int index)
		{ 
			List.CopyTo(arrObj, index);
		}

		/// <summary>
		/// Get an enumerator of this collection.
		/// </summary>		
		public CPositionsEnumerator GetEnumerator()
		{
			return new CPositionsEnumerator(this);
		}
		#endregion
	}
	#region 从System.Collections.IEnumerator派生出的类

	///<summary>
	/// class CPosition Enumerator
	///</summary>
	public class CPositionsEnumerator : IEnumerator
	{	
		IEnumerator _enumerator;
		IEnumerable _temp;
	
		public CPositionsEnumerator(CPositions mappings)
		{
			this._temp = ((IEnumerable) (mappings));
			this._enumerator = _temp.GetEnumerator();
		}
		public CPosition Current 
		{
			get{ return ((CPosition)(_enumerator.Current));}
		}
		object IEnumerator.Current 
		{
			get{ return _enumerator.Current;}
		}
		public bool MoveNext()
		{
			return _enumerator.MoveNext();
		}
		bool IEnumerator.MoveNext()
		{
			return _enumerator.MoveNext();
		}
		public void Reset()
		{	
			_enumerator.Reset();	
		}
		void IEnumerator.Reset()
		{	
			_enumerator.Reset();
		}
	}
	#endregion
}
