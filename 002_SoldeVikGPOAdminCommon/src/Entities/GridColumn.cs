/*
 * Holds the settings for one grid column: its data column name, header text, visibility and
 * display position, all set by the constructor.
 */
namespace SoldeVik.GPOAdmin.Common.Entities
{
   public  class GridColumn
    {
        public string HeaderText { get; set; }
        public string ColumnName { get; set; }
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Defaults to true, but the only constructor always overwrites it.
        /// </summary>
        private bool _visible=true;
        public bool Visible
        {
            get { return _visible; }
            set 	{ _visible = value;}
        }
        public GridColumn(string colName,string headerName,bool visibility,int _displayIndex)
        {
            ColumnName = colName;
            HeaderText = headerName;
            Visible = visibility;
            DisplayIndex = _displayIndex;

        }
    }
}
