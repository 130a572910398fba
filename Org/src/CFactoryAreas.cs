/*
 * Typed list of CFactoryArea built on CollectionBase, plus a typed enumerator. Each typed member
 * casts and delegates to the inherited List, so ordering, duplicates and index errors follow that
 * list. GetEnumerator hands out a CFactoryAreasEnumerator, so foreach over this type yields
 * CFactoryArea without a cast.
 */
using System;
using System.Collections;

namespace Org
{
	/// <summary>
	/// FactoryArea 物件類別集合。
	/// </summary>
	public class CFactoryAreas : CollectionBase 
	{

		public CFactoryAreas()
		{
		}
        //----------------------------------------------
        public CFactoryAreas(CFactoryAreas objs) 
        { 
		    // Copies references, not objects; changes to an area show through both collections.
		    this.AddRange(objs); 
        }
        //----------------------------------------------
        public CFactoryAreas(CFactoryArea[] arrObj) 
        { 
		    this.AddRange(arrObj); 
        }
        //----------------------------------------------
        public CFactoryArea this[int index] 
        { 
		    // Read-only indexer; an out-of-range index throws from the underlying list.
		    get { return (CFactoryArea)List[index]; } 
        }
        //----------------------------------------------
        public bool Contains(CFactoryArea obj) 
        { 
		    // CFactoryArea defines no Equals, so matching is by reference: a separately loaded
		    // object for the same AreaID is not found.
		    return (List.Contains(obj)); 
        }
        //----------------------------------------------
        public int IndexOf(CFactoryArea obj) 
        { 
		    return (List.IndexOf(obj)); 
        }
        //----------------------------------------------
        public int Add(CFactoryArea obj) 
        { 
		    // Returns the index at which the item was placed.
		    return (List.Add(obj)); 
        }
        //----------------------------------------------
        public void AddRange(CFactoryAreas objs) 
        { 
		    // Adds items one at a time in source order.
		    for (int i = 0; i < objs.Count; i++) 
			    Add((CFactoryArea)objs.List[i]); 
        }

        //------------------------------------------------
        public void AddRange(CFactoryArea[] arrObj) 
        { 
		    for(int i = 0; i < arrObj.Length; i++) 
			    Add(arrObj[i]); 
        }

        //------------------------------------------------
        public void Insert(int index, CFactoryArea obj) 
        { 
		    List.Insert(index, obj); 
        }
        //------------------------------------------------
        public void Remove(CFactoryArea obj) 
        {
		    // CollectionBase throws ArgumentException when the object is not in the list.
		    List.Remove(obj); 
        }
        //------------------------------------------------
        public void CopyTo(CFactoryArea[] arrObj, int index) 
        {
		    List.CopyTo(arrObj, index);
        }
        //------------------------------------------------
        public CFactoryAreasEnumerator GetEnumerator() 
        {
		    // Hides the base GetEnumerator so foreach on this type picks the typed enumerator.
		    return new CFactoryAreasEnumerator(this);
        }

    }

    //============================================
    // CFactoryAreasEnumerator
    //============================================
    public class CFactoryAreasEnumerator : IEnumerator 
    {
        private IEnumerator _enumerator;
        private IEnumerable _temp;
    //------------------------------------------------		
	    public CFactoryAreasEnumerator(CFactoryAreas mappings) 
        {
		    // The cast to IEnumerable reaches CollectionBase's own enumerator rather than the
		    // typed GetEnumerator, which would recurse.
		    this._temp = ((IEnumerable)(mappings));
		    this._enumerator = _temp.GetEnumerator();
	    }
        //------------------------------------------------
        public CFactoryArea Current 
        {
		    // Casts the current element; valid only after MoveNext returned true.
		    get{ return ((CFactoryArea)(_enumerator.Current));}
        }

        //------------------------------------------------
        object IEnumerator.Current 
        {
		    get{ return _enumerator.Current;}
        }

        //------------------------------------------------
        public bool MoveNext() 
        {
		    // Changing the collection during enumeration makes the wrapped enumerator throw
		    // InvalidOperationException.
		    return _enumerator.MoveNext();
        }

        //------------------------------------------------
        bool IEnumerator.MoveNext() 
        {
		    // The interface path runs the same wrapped MoveNext.
		    return _enumerator.MoveNext();
        }

        //------------------------------------------------
        public void Reset() 
        {
		    _enumerator.Reset();
        }

        //------------------------------------------------
        void IEnumerator.Reset() 
        {
		    _enumerator.Reset();
        }
    }
}
