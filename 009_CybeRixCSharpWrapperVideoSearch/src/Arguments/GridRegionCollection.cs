using System;
using System.Runtime.InteropServices;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class GridRegionCollection<T>
    {
        public T[,] gridRegion;

        public GridRegionCollection(int width, int height)
        {
            this.GridRegionWidth    = width;
            this.GridRegionHeight   = height;

            this.gridRegion         = new T[GridRegionWidth, GridRegionHeight];
        }

        public int GridRegionWidth  { get; private set; }
        public int GridRegionHeight { get; private set; }

        public T this[int x, int y]
        {
            get
            {
                return gridRegion[x, y];
            }

            set
            {
                gridRegion[x, y] = value;
            }
        }

        public IntPtr GridRegionPtr
        {
            get {
                IntPtr dataPtr = new IntPtr();
                Marshal.StructureToPtr(gridRegion, dataPtr, true);
                return dataPtr;
            }
        }
    }
}
