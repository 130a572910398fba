/*
 * Keeps CEmployee objects in a typed list on CollectionBase, with the same members as CDeptLevels.
 * Each member forwards to the inner List and casts items back to CEmployee when reading them.
 * GetEnumerator returns CEmployeesEnumerator, so foreach yields CEmployee with no cast.
 */
using System;
using System.Collections;

namespace Org
{

    public class CEmployees : CollectionBase
    {

        public CEmployees( )
        {
        }
        /// <summary>
        /// Adds the same references, not copies, so both collections share their CEmployee
        /// instances; a null argument throws when its Count is read.
        /// </summary>
        public CEmployees(CEmployees objs)
        {
            this.AddRange(objs);
        }
        public CEmployees(CEmployee[] arrObj)
        {
            this.AddRange(arrObj);
        }
        public CEmployee this[int index]
        {
            get { return (CEmployee)this.List[index]; }
        }
        /// <summary>
        /// Contains, IndexOf and Remove find items through CEmployee's Equals; Remove on an item
        /// that is not found does nothing.
        /// </summary>
        public bool Contains(CEmployee obj)
        {
            return this.List.Contains(obj);
        }
        public int IndexOf(CEmployee obj)
        {
            return this.List.IndexOf(obj);
        }
        /// <summary>
        /// Returns the index of the added item, e.g. 2 when two items are already present.
        /// </summary>
        public int Add(CEmployee obj)
        {
            return this.List.Add(obj);
        }
        public void AddRange(CEmployees objs)
        {
            for (int i = 0; i < objs.Count; i++)
                this.Add((CEmployee)objs.List[i]);
        }
        public void AddRange(CEmployee[] arrObj)
        {
            for (int i = 0; i < arrObj.Length; i++)
                this.Add(arrObj[i]);
        }
        public void Insert(int index, CEmployee obj)
        {
            this.List.Insert(index, obj);
        }
        public void Remove(CEmployee obj)
        {
            this.List.Remove(obj);
        }
        public void CopyTo(CEmployee[] arrObj, int index)
        {
            this.List.CopyTo(arrObj, index);
        }
        public CEmployeesEnumerator GetEnumerator()
        {
            return new CEmployeesEnumerator(this);
        }
    }


    /// <summary>
    /// Wraps the list's own enumerator and casts Current to CEmployee. Both public and explicit
    /// MoveNext and Reset do the same thing, and changing the collection while enumerating makes
    /// MoveNext throw InvalidOperationException.
    /// </summary>
    public class CEmployeesEnumerator : IEnumerator
    {
        IEnumerator _enumerator;
        IEnumerable _temp;
        public CEmployeesEnumerator(CEmployees mappings)
        {
            this._temp = (IEnumerable)(mappings);
            this._enumerator = _temp.GetEnumerator();
        }
        public CEmployee Current
        {
            get { return (CEmployee)_enumerator.Current; }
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
