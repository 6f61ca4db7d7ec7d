/*
 * Eight directions, four straight and then four diagonal, valued 0 to 7 in order.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("A1520631-C188-4552-B6C9-8B371CF9D678")]
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight
    }
}
