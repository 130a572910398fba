using System;
using System.Collections;

namespace Org		
{
	/// <summary> 
	/// <title>CDepartments Collection Class</title> 
	/// <version>1.0</version> 
	/// </summary>
	public class CDepartments : CollectionBase 
	{
		
		#region class private data 
		private int m_NextAddedOrderNo = 1;
		#endregion

		#region class public data

		public int NextAddedOrder 
		{
			get{ return m_NextAddedOrderNo;}
		}
		#endregion 

		#region class public method
		
		/// <summary>
		/// Constructor
		/// </summary>		
		public CDepartments() 
		{ 
		} 

		/// <summary>
		/// Add an CDepartments to the collection
		/// </summary>		
		public CDepartments(CDepartments objs)
		{
			AddRange(objs);
		}

		/// <summary>
		/// Add an Array to the collection
		/// </summary>		
		public CDepartments(CDepartment[] arrObj)
		{
			AddRange(arrObj);
		}

		/// <summary>
		/// The Indexer
		/// </summary>		
		public CDepartment this[int index] 
		{ 
			get 
			{ 
				return ((CDepartment)List[index]); 
			} 
		} 

		/// <summary>
		/// Indicate whether an object is in this collection
		/// </summary>		
		public bool Contains(CDepartment obj) 
		{ 
			return List.Contains(obj); 
		}

		/// <summary>
		/// Get the index of an object in this collection
		/// </summary>		
		public int IndexOf(CDepartment obj) 
		{ 
			return List.IndexOf(obj); 
		} 

		/// <summary>
		/// Add an object to this collection.
		/// </summary>		
		public int Add(CDepartment obj) 
		{ 
			return List.Add(obj);
		}

		/// <summary>
		/// Add a collection of objects to this collection.
		/// </summary>		
		public void AddRange(CDepartments objs)
		{
			for (int i = 0; i < objs.Count; i++)
			{
				CDepartment obj = (CDepartment) objs.List[i];
				Add(obj);
			}
		}

		/// <summary>
		/// Add an Array of objects to this collection.
		/// </summary>		
		public void AddRange(CDepartment[] arrObj)
		{
			for (int i = 0; i < arrObj.Length; i++)
			{
				CDepartment obj = arrObj[i];
				Add(obj);
			}
		}

		/// <summary>
		/// Insert an object to this collection.
		/// </summary>		
		public void Insert(int index, CDepartment obj){ List.Insert(index, obj);}
		/// <summary>
		/// Remove an object from this collection.
		/// </summary>		
		public void Remove(CDepartment obj){ List.Remove(obj);}

		/// <summary>
		/// Copy an Array of objects to this collection.
		/// </summary>		
		public void CopyTo(CDepartment[] arrObj, int index)
		{ 
			List.CopyTo(arrObj, index);
		}

		/// <summary>
		/// Get an enumerator of this collection.
		/// </summary>		
		public CDepartmentsEnumerator GetEnumerator()
		{
			return new CDepartmentsEnumerator(this);
		}
		#endregion
	}
	#region 从System.Collections.IEnumerator派生出的类

	///<summary>
	/// class CDepartment Enumerator
	///</summary>
	public class CDepartmentsEnumerator : IEnumerator
	{	
		IEnumerator _enumerator;
		IEnumerable _temp;
	
		public CDepartmentsEnumerator(CDepartments mappings)
		{
			this._temp = ((IEnumerable) (mappings));
			this._enumerator = _temp.GetEnumerator();
		}
		public CDepartment Current 
		{
			get{ return ((CDepartment)(_enumerator.Current));}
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
