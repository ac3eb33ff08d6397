namespace DASY.UI.Blocks
{
    /// <summary>
    /// What a drag carries: BlockFromLibrary drags a block type (Data is its Type) from a block
    /// library onto a model view.
    /// </summary>
    internal enum DragDropType
    {
        BlockFromLibrary
    }

    /// <summary>
    /// Immutable payload for a block drag-and-drop: the kind of drag and the object being dragged.
    /// </summary>
    internal class BlockDragDropData
    {
        private readonly object data;
        private readonly DragDropType type;
        public BlockDragDropData(DragDropType type, object data)
        {
            this.type = type;
            this.data = data;
        }
        public object Data
        {
            get { return data; }
        }
        public DragDropType Type
        {
            get { return type; }
        }
    }
}
