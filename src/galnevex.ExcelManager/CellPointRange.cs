namespace galnevex.ExcelManager
{
    /// <summary>
    /// Cell Point Range Structure
    /// </summary>
    public struct CellPointRange
    {
        /// <summary>
        /// Cell Point Range Structure constructor
        /// </summary>
        /// <param name="startRowIndex">Point Range Start Row Index</param>
        /// <param name="startColumnIndex">Point Range Start Column Index</param>
        /// <param name="endRowIndex">Point Range End Row Index</param>
        /// <param name="endColumnIndex">Point Range End Column Index</param>
        public CellPointRange(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            // Values are stored exactly as given, with no check, so negative indices or a start
            // index beyond its end are accepted. Being a struct with public fields, each copy can
            // be changed on its own, and the default value has every index zero.
            this.StartRowIndex = startRowIndex;
            this.StartColumnIndex = startColumnIndex;
            this.EndRowIndex = endRowIndex;
            this.EndColumnIndex = endColumnIndex;
        }
        /// <summary>
        /// Start Row Index
        /// </summary>
        public int StartRowIndex;
        /// <summary>
        /// Start Column Index
        /// </summary>
        public int StartColumnIndex;
        /// <summary>
        /// End Row Index
        /// </summary>
        public int EndRowIndex;
        /// <summary>
        /// End Column Index
        /// </summary>
        public int EndColumnIndex;
    }
}
