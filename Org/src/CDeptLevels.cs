/*
 * Holds CDeptLevel objects in a typed list on CollectionBase, and the static CDeptLevel loaders
 * (LoadPage, LoadBySql, LoadAll) fill one row by row and return it. Each typed member passes
 * straight to the inner List and casts items back to CDeptLevel when reading. GetEnumerator
 * returns CDeptLevelsEnumerator, so foreach yields CDeptLevel with no cast.
 */
using System;
using System.Collections;

namespace Org
{

    public class CDeptLevels : CollectionBase
    {

        public CDeptLevels( )
        {
        }
        /// <summary>
        /// Adds the same references, not new objects, so an edit made through either collection
        /// shows in both; use CDeptLevel.Copy per item for separate objects. A null argument throws
        /// when its Count is read.
        /// </summary>
        public CDeptLevels(CDeptLevels objs)
        {
            this.AddRange(objs);
        }
        public CDeptLevels(CDeptLevel[] arrObj)
        {
            this.AddRange(arrObj);
        }
        /// <summary>
        /// Read-only; an index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public CDeptLevel this[int index]
        {
            get { return (CDeptLevel)this.List[index]; }
        }
        /// <summary>
        /// CDeptLevel does not override Equals, so Contains, IndexOf and Remove match by reference:
        /// a second object loaded with the same LevelID is not found.
        /// </summary>
        public bool Contains(CDeptLevel obj)
        {
            return this.List.Contains(obj);
        }
        public int IndexOf(CDeptLevel obj)
        {
            return this.List.IndexOf(obj);
        }
        /// <summary>
        /// Returns the position of the added item, e.g. 0 on an empty collection, then 1.
        /// </summary>
        public int Add(CDeptLevel obj)
        {
            return this.List.Add(obj);
        }
        public void AddRange(CDeptLevels objs)
        {
            for (int i = 0; i < objs.Count; i++)
                this.Add((CDeptLevel)objs.List[i]);
        }
        public void AddRange(CDeptLevel[] arrObj)
        {
            for (int i = 0; i < arrObj.Length; i++)
                this.Add(arrObj[i]);
        }
        public void Insert(int index, CDeptLevel obj)
        {
            this.List.Insert(index, obj);
        }
        public void Remove(CDeptLevel obj)
        {
            this.List.Remove(obj);
        }
        public void CopyTo(CDeptLevel[] arrObj, int index)
        {
            this.List.CopyTo(arrObj, index);
        }
        public CDeptLevelsEnumerator GetEnumerator()
        {
            return new CDeptLevelsEnumerator(this);
        }
    }


    /// <summary>
    /// Forwards each call to the list's own enumerator. Changing the collection during a foreach
    /// makes the next MoveNext throw InvalidOperationException.
    /// </summary>
    public class CDeptLevelsEnumerator : IEnumerator
    {
        IEnumerator _enumerator;
        IEnumerable _temp;
        public CDeptLevelsEnumerator(CDeptLevels mappings)
        {
            this._temp = (IEnumerable)(mappings);
            this._enumerator = _temp.GetEnumerator();
        }
        public CDeptLevel Current
        {
            get { return (CDeptLevel)_enumerator.Current; }
        }
        object IEnumerator.Current
        {
            get { return _enumerator.Current; }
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
            this._enumerator.Reset();
        }
        void IEnumerator.Reset()
        {
            this._enumerator.Reset();
        }
    }
}
