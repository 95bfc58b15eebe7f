using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace ColorPicker
{
	public class PanelAry : System.Windows.Forms.Panel
	{
    
		//256色対応
		private const int  Num = 256;
		public event ColorChangedEventHandler ColorChanged;
		
        public PanelAry()
		{
			InitializeComponent();
		}
		public PanelAry(int row, int col)
		{
			InitializeComponent();
			
			// Each grid PanelAry keeps its own cells and hands the grid to them, so a cell indexes
			// the grid it belongs to.
			panelAry =  new PanelAry[row,col];
			
			for(int i = 0; i < row;i++)
			{
				for(int j = 0;j < col;j++)
				{
					panelAry[i, j] = new PanelAry();
					panelAry[i, j].panelAry = panelAry;
				}
			}
		}

		private int colorType = 16;//as16,256

		private PanelAry[,] panelAry;
		
		private int Row;
		private int Col;

		private System.ComponentModel.IContainer components;

        public Color Color
        {
        	
        	get
        	{
        		
        		// Reading Color also copies BackColor into ForeColor, which keeps the two equal.
        		return 
        		(this[ROW,COL].ForeColor
				 = this[ROW,COL].BackColor);
        	}
        	
            set
            {
                // ColorChanged is raised only when the value differs, so setting the same colour
                // again is silent.
                if (value !=
                    (this[ROW,COL].ForeColor
				 = this[ROW,COL].BackColor))
                    {
                        this[ROW,COL].ForeColor
						= this[ROW,COL].BackColor = value;
                        RaisePanelColorChange();
                    }
            }
        }

        private void RaisePanelColorChange()
        {
            ColorChangedEventArgs e = new ColorChangedEventArgs(Color);
            OnColorChange(e);
        }

        private void OnColorChange(ColorChangedEventArgs args)
        {
            //ColorChanged Event Raise
            if (ColorChanged != null)
            {
                ColorChanged(this, args);
            }
        }
        public int ColorType
        {
        	set{colorType = value;}
        }
		
		public PanelAry this[int row, int col]
		{
			get
			{
				// Reading a cell also selects it, so Color and the event act on the last cell
				// indexed.
				ROW = row;
				COL = col;
				return panelAry[row, col];
			}
				
			set
			{
				panelAry[row, col] = value;
				ROW = row;
				COL = col;
			}
		}
		
		public int ROW
		{
			get{return Row;}
			set{Row = value;}
		}
		public int COL
		{
			get{return Col;}
			set{Col = value;}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
