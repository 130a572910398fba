/*
 * Holds CExpenseCode objects in a typed list over CollectionBase, the form the CExpenseCode
 * loaders return. Each typed member casts to or from the untyped inner List, and GetEnumerator
 * gives foreach a wrapper whose Current is already a CExpenseCode.
 */
using System;
using System.Collections;

namespace Org
{
	#region " class CExpenseCodes"
	public class CExpenseCodes:CollectionBase
	{
		public CExpenseCodes()
		{
		}
		/// <summary>
		/// Copies references, not objects; a null argument throws when AddRange reads its Count.
		/// </summary>
		public CExpenseCodes(CExpenseCodes objs)
		{
			AddRange(objs);
		}
		public CExpenseCodes(CExpenseCode[] arrObj)
		{
			AddRange(arrObj);
		}

		public CExpenseCode this[int index] 
		{
			get { return (CExpenseCode)List[index]; }
		}
		public bool Contains(CExpenseCode obj){ return List.Contains(obj);}
		public int IndexOf(CExpenseCode obj){ return List.IndexOf(obj);}
		public int Add(CExpenseCode obj)
		{
			return (List.Add(obj));
		}
		public void AddRange(CExpenseCodes objs)
		{
			for (int i=0; i<objs.Count; i++)
				Add((CExpenseCode)objs.List[i]);
		}
		public void AddRange(CExpenseCode[] arrObj)
		{
			for (int i=0; i<arrObj.Length; i++)
				Add(arrObj[i]);
		}
		public void Insert(int index, CExpenseCode obj)
		{
			List.Insert(index, obj);
		}
		public void Remove(CExpenseCode obj)
		{
			List.Remove(obj);
		}
		public void CopyTo(CExpenseCode[] arrObj, int index)
		{
			List.CopyTo(arrObj, index);
		}
			
		/// <summary>
		/// Hides the base GetEnumerator so that foreach binds to this typed one.
		/// </summary>
		public CExpenseCodesEnumerator GetEnumerator()
		{
			return new CExpenseCodesEnumerator(this);
		}
	}
	#endregion
	
	#region " class CExpenseCodesEnumerator"
	/// <summary>
	/// Forwards each call to the base list's enumerator, taken through the IEnumerable cast, and
	/// casts only in Current.
	/// </summary>
	public class CExpenseCodesEnumerator : IEnumerator
	{
		IEnumerator _enumerator;
		IEnumerable _temp;
		
		public CExpenseCodesEnumerator(CExpenseCodes mappings)
		{
			_temp = ((IEnumerable)(mappings));
			_enumerator = _temp.GetEnumerator();
		}
		
		public CExpenseCode Current
		{
			get{return ((CExpenseCode)(_enumerator.Current));}
		}
		
		object IEnumerator.Current
		{
			get{return _enumerator.Current;}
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
