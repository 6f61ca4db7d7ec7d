/*
 * Holds a width-by-height grid indexed [x, y], column first, and can copy it to unmanaged memory
 * as one byte per cell.
 */
using System;
using System.Runtime.InteropServices;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class GridRegionCollection<T>
    {
        /// <summary>
        /// Public so callers can read cells directly; the manager flattens this array itself.
        /// </summary>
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

        // one byte a cell, row by row, as the SDK takes the grid region; the caller frees it with Marshal.FreeHGlobal
        public IntPtr GridRegionPtr
        {
            get {
                // Allocates width*height bytes. For example, a 4x3 grid gives 12 bytes, and cell
                // [c=2, r=1] lands at offset 4*1+2 = 6. Convert.ToByte turns a bool into 1 or 0.
                // Each read allocates a new block.
                IntPtr dataPtr = Marshal.AllocHGlobal(GridRegionWidth * GridRegionHeight);
                for (int r = 0; r < GridRegionHeight; r++)
                    for (int c = 0; c < GridRegionWidth; c++)
                        Marshal.WriteByte(dataPtr, GridRegionWidth * r + c, Convert.ToByte(gridRegion[c, r]));
                return dataPtr;
            }
        }
    }
}
