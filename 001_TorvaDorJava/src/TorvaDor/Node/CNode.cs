/*
 * A cloneable record holding a count, an integer identifier and an accept object of any type.
 * isAcceptOf compares the accept object with Equals.
 */
using System;

namespace TorvaDor.Node
{
	/// <summary>
	///  このクラスはノードとして扱えるステータス情報を保持する
	/// </summary>
	public class CNode : ICloneable
	{
		// 内部変数
		protected	int		_num ;	// 個数
		protected	int		_id ;	// 識別子
		protected	Object	_accesptable ;	// 巡回用パターン

		public CNode( CNode org ) {
			this._num = org._num ;
			this._id = org._id ;
			this._accesptable = org._accesptable ;
        }

        public CNode( int number , int id ) {
			this._num = number ;
			this._id = id ;
			this._accesptable = null ;
		}

		public CNode( int id ) {
			this._num = 0 ;
			this._id = id ;
			this._accesptable = null ;
		}

		public CNode( ) {
			this._num = 0 ;
			this._id = 0 ;
			this._accesptable = null ;
		}

		//
		// 複写を作る
		//
		public virtual	Object	Clone() {
			// Creates a plain CNode. The accept object is shared with the original, not
			// duplicated.
			CNode a = new CNode() ;
			a._id = this._id ;
			a._accesptable = this._accesptable ;
			a._num = this._num ;

			return( a ) ;
		}

		//
		// identifierが ibentifierか
		//
		public virtual	bool	isIdentifierOf( int id ) 
		{
			return( (( this._id == id ) ? true : false) ) ;
		}

        public virtual bool isAcceptOf(Object visit)
		{
			// With no accept object set, this always returns false, even when visit is null.
			if (this._accesptable != null && this._accesptable.Equals( visit ) == true) {
				return true ;
			} else {
				return false ;
			}
		}

		public void	set( CNode org ) {
			this._num = org._num ;
			this._id = org._id ;
			this._accesptable = org._accesptable ;
		}

		public void	setNum( int num ) {
			this._num = num ;
		}
		
		public void	setIdentifier( int id ) {
			this._id = id ;
		}

  		public void	setAccept(Object visit) {
			this._accesptable = visit ;
		}

		public int	getNum() {
			return( this._num ) ;
		}

		public int getIdentifier() {
			return( this._id ) ;
		}

		public Object getAccept() {
			return( this._accesptable ) ;
		}
   }

}
