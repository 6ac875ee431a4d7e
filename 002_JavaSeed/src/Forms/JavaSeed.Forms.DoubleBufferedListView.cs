/*
 * A ListView whose protected DoubleBuffered setting is exposed through a write-only public
 * DoubleBuffer property.
 */
namespace  JavaSeed.Forms
{
	using System.Windows.Forms;

	class  DoubleBufferedListView : ListView
	{
		public bool  DoubleBuffer
		{
			set 
			{ 
				this.DoubleBuffered = value;
			}
		}

		protected override bool DoubleBuffered
		{
			get 
			{ 
				return base.DoubleBuffered; 
			}
			set 
			{ 
				base.DoubleBuffered = value;
			}
		}

	}
}
