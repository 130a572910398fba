using System;
using System.Collections;

namespace Org
{
	public class CDeptCOSupvs : CollectionBase
	{
		private int m_NextAddedOrderNo = 1;
		public int NextAddedOrder
		{
			get
			{
				return m_NextAddedOrderNo;
			}
		}


		// Initialize
		public CDeptCOSupvs()
		{
		}

		// Copy
		public CDeptCOSupvs(CDeptCOSupvs objs)
		{
			for(int i = 0; i < objs.Count;i++)
			{
				CDeptCOSupv loObj = ((CDeptCOSupv)objs.List[i]).Copy();
				loObj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo ++;
				List.Add(loObj);
			}
		}

		// Initialize with array of objects
		public CDeptCOSupvs(CDeptCOSupv[] arrObj)
		{
			for(int i =0; i < arrObj.Length;i++)
			{
				CDeptCOSupv loObj = arrObj[i];
				loObj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo ++;
				List.Add(loObj);
			}
		}
		
		// Indexer
		public CDeptCOSupv this[int index]
		{
			get
			{
				return (CDeptCOSupv)List[index];
			}
		}

		// Check if the obj is in collection
		public bool Contains(CDeptCOSupv obj)
		{
			return List.Contains(obj);
		}

		// Get index of the specified object
		public int IndexOf(CDeptCOSupv obj)
		{
			return List.IndexOf(obj);
		}
		
		// Add an object
		public int Add(CDeptCOSupv obj)
		{
			obj.AddedOrderNo = m_NextAddedOrderNo;
			m_NextAddedOrderNo ++;
			return List.Add(obj);
		}
		
		// Add a range of objects
		public void AddRange(CDeptCOSupvs objs)
		{
			for(int i =0; i<objs.Count;i++)
			{
				CDeptCOSupv loObj = (CDeptCOSupv)objs.List[i];
				loObj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo ++;
				List.Add(loObj);
			}
		}
		
		// Add an array of objects
		public void AddRange(CDeptCOSupv[] arrObj)
		{
			for(int i = 0; i < arrObj.Length; i++)
			{
				CDeptCOSupv loObj = arrObj[i];
				loObj.AddedOrderNo = m_NextAddedOrderNo;
				m_NextAddedOrderNo ++;
				List.Add(loObj);
			}
		}
		
		// Insert an object
		public void Insert(int index, CDeptCOSupv obj)
		{
			obj.AddedOrderNo = m_NextAddedOrderNo;
			m_NextAddedOrderNo ++;
			List.Insert(index, obj);
		}
		
		// Remove an object
		public void Remove(CDeptCOSupv obj)
		{
			List.Remove(obj);
		}
		
		// Copy to an array
		public void CopyTo(CDeptCOSupv[] arrObj, int index)
		{
			List.CopyTo(arrObj, index);
		}
		
		// Find an object by key
		public CDeptCOSupv Find(string psKey)
		{
			CDeptCOSupv loObj = null;
			
			for(int i = 0; i < Count; i ++)
			{
				
				if(((CDeptCOSupv)List[i]).DeptID == psKey)
				{
					loObj = (CDeptCOSupv)List[i];
					break;
				}
			}
			
			return loObj;
		}
		
		// Find an object by OrderNo
		public CDeptCOSupv FindByOrder(int pnAddedOrderNo)
		{
			CDeptCOSupv loObj = null;
			
			for(int i = 0; i < Count; i ++)
			{
				
				if(((CDeptCOSupv)List[i]).AddedOrderNo == pnAddedOrderNo)
				{
					loObj = (CDeptCOSupv)List[i];
					break;
				}
			}
			
			return loObj;
		}
		
		// Typesafe enumrator
		public CDeptCOSupvsEnumerator GetEnumerator()
		{
			return new CDeptCOSupvsEnumerator(this);
		}
	}
}
