/*
 * Holds CDepartmentSupervisor objects in a typed list built on CollectionBase and stamps each with
 * a running AddedOrderNo as it enters through these methods, so items can be found by entry order
 * as well as by database ID. The counter starts at 1, only grows, and belongs to each collection;
 * removing an item does not free its number for reuse. A typed enumerator lets foreach yield
 * CDepartmentSupervisor directly.
 */
using System;
using System.Collections;

using SecWiboDal;

namespace Org
{
	public class CDepartmentSupervisors : CollectionBase
	{
		/// <summary>
		/// Next stamp to hand out, exposed by NextAddedOrder; after three adds it is 4, and it
		/// stays 4 even if one of them is removed.
		/// </summary>
		private int m_NextAddedOrderNo = 1;
		public int NextAddedOrder { get { return m_NextAddedOrderNo; } }

		public CDepartmentSupervisors()
		{
		}
		
		/// <summary>
		/// Fills the new collection with copies, so renumbering their AddedOrderNo and later edits
		/// leave the source objects alone.
		/// </summary>
		public CDepartmentSupervisors( CDepartmentSupervisors objs )
		{
			for ( int i = 0; i < objs.Count; i++ )
			{
				CDepartmentSupervisor obj = ((CDepartmentSupervisor)objs.List[i]).Copy();
				obj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo++;
				List.Add( obj );
			}
		}
		
		/// <summary>
		/// Takes the array's objects themselves rather than copies and overwrites their
		/// AddedOrderNo.
		/// </summary>
		public CDepartmentSupervisors( CDepartmentSupervisor[] arrObj )
		{
			for ( int i = 0; i < arrObj.Length; i++ )
			{
				CDepartmentSupervisor obj = arrObj[i];
				obj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo++;
				List.Add( obj );
			}
		}

		public CDepartmentSupervisor this[int index]
		{
			get { return (CDepartmentSupervisor)List[index]; }
		}
	
		public bool Contains( CDepartmentSupervisor obj )
		{
			return List.Contains( obj );
		}
		public int IndexOf( CDepartmentSupervisor obj )
		{ 
			return List.IndexOf( obj );
		}

		public int Add( CDepartmentSupervisor obj )
		{
			obj.AddedOrderNo = m_NextAddedOrderNo;
			m_NextAddedOrderNo++;
			return List.Add( obj ); 
		}
	
		/// <summary>
		/// Adds the very objects held by objs, so their AddedOrderNo is renumbered here and the
		/// source collection sees the new numbers too.
		/// </summary>
		public void AddRange( CDepartmentSupervisors objs )
		{
			for ( int i = 0; i < objs.Count; i++ )
			{
				CDepartmentSupervisor obj = (CDepartmentSupervisor)objs.List[i];
				obj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo++;
				List.Add( obj );
			}
		}
		
		public void AddRange( CDepartmentSupervisor[] arrObj )
		{
			for ( int i = 0; i < arrObj.Length; i++ )
			{
				CDepartmentSupervisor obj = arrObj[i];
				obj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo++;
				List.Add( obj );
			}
		}

		/// <summary>
		/// Stamps follow entry order, not position: after three adds numbered 1 to 3, an item
		/// inserted at index 0 gets number 4.
		/// </summary>
		public void Insert( int index, CDepartmentSupervisor obj )
		{ 
			obj.AddedOrderNo = m_NextAddedOrderNo;
			m_NextAddedOrderNo++;
			List.Insert( index, obj ); 
		}
		public void Remove( CDepartmentSupervisor obj ){ List.Remove( obj ); }
		public void CopyTo( CDepartmentSupervisor[] arrObj, int index ){ List.CopyTo( arrObj, index ); }

		/// <summary>
		/// Linear search that returns the first match or null; unsaved new objects usually all hold
		/// ID 0, so Find(0) returns only the first of them.
		/// </summary>
		public CDepartmentSupervisor Find( int pnDepartmentSupervisorID )
		{
			CDepartmentSupervisor objFind = null;

			for( int i=0 ; i<Count ; i++ )
				if ( ((CDepartmentSupervisor)this.List[i]).DepartmentSupervisorID == pnDepartmentSupervisorID )
				{
					objFind = (CDepartmentSupervisor)this.List[i];
					break;
				}

			return objFind;
		}

		/// <summary>
		/// Looks up by the stamp the add methods assign, which tells apart new objects that share
		/// the same ID.
		/// </summary>
		public CDepartmentSupervisor FindByOrder( int pnAddedOrderNo )
		{
			CDepartmentSupervisor objFind = null;

			for( int i=0 ; i<Count ; i++ )
				if ( ((CDepartmentSupervisor)this.List[i]).AddedOrderNo == pnAddedOrderNo )
				{
					objFind = (CDepartmentSupervisor)this.List[i];
					break;
				}

			return objFind;
		}

		/// <summary>
		/// Hides the untyped enumerator from CollectionBase so that foreach over this type gets
		/// typed items.
		/// </summary>
		public CDepartmentSupervisorsEnumerator GetEnumerator()
		{
			return new CDepartmentSupervisorsEnumerator(this);
		}
	}


	/// <summary>
	/// Forwards every call to the list's own enumerator; the public Current casts each item, and
	/// the explicit interface members serve untyped callers.
	/// </summary>
	public class CDepartmentSupervisorsEnumerator : IEnumerator
	{
		IEnumerator _enumerator;
		IEnumerable _temp;

		public CDepartmentSupervisorsEnumerator( CDepartmentSupervisors mappings)
		{
			_temp = (IEnumerable) mappings;
			_enumerator = _temp.GetEnumerator();
		}
		
		public CDepartmentSupervisor Current
		{
			get{ return (CDepartmentSupervisor)_enumerator.Current; }
		}
		
		object IEnumerator.Current
		{
			get{ return _enumerator.Current; }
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
}
