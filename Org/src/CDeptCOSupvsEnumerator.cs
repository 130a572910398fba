using System.Collections;

namespace Org
{
	public class CDeptCOSupvsEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;
		private IEnumerable _temp;

		// Each instance equals to an enumrator
		public CDeptCOSupvsEnumerator(CDeptCOSupvs mappings)
		{
			this._temp = (IEnumerable)(mappings);
			// A null mappings argument fails here with NullReferenceException.
			this._enumerator = _temp.GetEnumerator();
		}

		// Property definition
		public CDeptCOSupv Current 
		{
			get
			{
				// Throws InvalidCastException if the collection holds an item that is not a
				// CDeptCOSupv; null items come back as null.
				return ((CDeptCOSupv)(this._enumerator.Current));
			}
		}
		
		// IEnumerator pattern member
		object IEnumerator.Current 
		{
			get
			{
				return this._enumerator.Current;
			}
		}
		
		// IEnumerator pattern member
		public bool MoveNext() 
		{
			return _enumerator.MoveNext();
		}
		
		// IEnumerator interface comply
		bool IEnumerator.MoveNext() 
		{
			return _enumerator.MoveNext();
		}
		
		// IEnumerator pattern member
		public void Reset() 
		{
			_enumerator.Reset();
		}
		
		// IEnumerator interface comply
		void IEnumerator.Reset() 
		{
			_enumerator.Reset();
		}
	}
}
