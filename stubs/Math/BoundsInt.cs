// Stand-in for Unity's UnityEngine.BoundsInt (core module): only the members this project uses, plus its plain core.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Integer box of a position (its min corner) and a size; max = position + size is
    /// exclusive (as for tilemap cell bounds).</summary>
    [Serializable]
    public struct BoundsInt : IEquatable<BoundsInt>, IFormattable
    {
        Vector3Int m_Position;
        Vector3Int m_Size;

        public BoundsInt(Vector3Int position, Vector3Int size)
        {
            m_Position = position;
            m_Size = size;
        }

        public Vector3Int position { get => m_Position; set => m_Position = value; }
        public Vector3Int size { get => m_Size; set => m_Size = value; }

        /// <summary>Moves the box on x (size kept).</summary>
        public int x { get => m_Position.x; set => m_Position.x = value; }
        public int y { get => m_Position.y; set => m_Position.y = value; }

        /// <summary>The smaller of position and position + size on each axis.</summary>
        public Vector3Int min
        {
            get => new Vector3Int(xMin, yMin, zMin);
            set { xMin = value.x; yMin = value.y; zMin = value.z; }
        }
        public Vector3Int max
        {
            get => new Vector3Int(xMax, yMax, zMax);
            set { xMax = value.x; yMax = value.y; zMax = value.z; }
        }

        /// <summary>Setting xMin keeps xMax (the size changes).</summary>
        public int xMin
        {
            get => Math.Min(m_Position.x, m_Position.x + m_Size.x);
            set { int oldXMax = xMax; m_Position.x = value; m_Size.x = oldXMax - m_Position.x; }
        }
        public int yMin
        {
            get => Math.Min(m_Position.y, m_Position.y + m_Size.y);
            set { int oldYMax = yMax; m_Position.y = value; m_Size.y = oldYMax - m_Position.y; }
        }
        public int zMin
        {
            get => Math.Min(m_Position.z, m_Position.z + m_Size.z);
            set { int oldZMax = zMax; m_Position.z = value; m_Size.z = oldZMax - m_Position.z; }
        }
        public int xMax
        {
            get => Math.Max(m_Position.x, m_Position.x + m_Size.x);
            set => m_Size.x = value - m_Position.x;
        }
        public int yMax
        {
            get => Math.Max(m_Position.y, m_Position.y + m_Size.y);
            set => m_Size.y = value - m_Position.y;
        }
        public int zMax
        {
            get => Math.Max(m_Position.z, m_Position.z + m_Size.z);
            set => m_Size.z = value - m_Position.z;
        }

        /// <summary>Every cell in the box, x fastest, then y, then z.</summary>
        public PositionEnumerator allPositionsWithin => new PositionEnumerator(min, max);

        public override bool Equals(object other) => other is BoundsInt b && Equals(b);
        public bool Equals(BoundsInt other) => m_Position.Equals(other.m_Position) && m_Size.Equals(other.m_Size);
        public override int GetHashCode() => m_Position.GetHashCode() ^ (m_Size.GetHashCode() << 2);

        public override string ToString() => ToString(null, null);
        /// <summary>"Position: (0, 0, 0), Size: (1, 1, 1)".</summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return "Position: " + m_Position.ToString(format, formatProvider) + ", Size: " + m_Size.ToString(format, formatProvider);
        }

        /// <summary>Enumerates the cells from min (included) to max (excluded), x fastest.</summary>
        public struct PositionEnumerator : IEnumerator<Vector3Int>
        {
            readonly Vector3Int _min;
            readonly Vector3Int _max;
            Vector3Int _current;

            public PositionEnumerator(Vector3Int min, Vector3Int max)
            {
                _min = min;
                _max = max;
                _current = min;
                _current.x--;
            }

            public PositionEnumerator GetEnumerator() => this;

            public bool MoveNext()
            {
                if (_current.z >= _max.z || _current.y >= _max.y) return false;
                _current.x++;
                if (_current.x >= _max.x)
                {
                    _current.x = _min.x;
                    if (_current.x >= _max.x) return false;
                    _current.y++;
                    if (_current.y >= _max.y)
                    {
                        _current.y = _min.y;
                        _current.z++;
                        if (_current.z >= _max.z) return false;
                    }
                }
                return true;
            }

            public void Reset()
            {
                _current = _min;
                _current.x--;
            }

            public Vector3Int Current => _current;
            object IEnumerator.Current => Current;
            void IDisposable.Dispose() { }
        }
    }
}
