/*
 * A BinaryReader that counts the bytes requested through ReadByte and ReadBytes and exposes the
 * total as Count.
 */
using System.IO;

namespace TorvaDor.IO
{
    	public
    class CSimpleBinaryReader : BinaryReader
    {
        private
        uint _count;

        public
        CSimpleBinaryReader(Stream input) : base(input)
        {
            _count = 0;
        }

        public override
        byte ReadByte()
        {
            ++_count;
            return base.ReadByte();
        }

        public override
        byte[] ReadBytes(int count)
        {
            // Adds the requested count rather than the number of bytes returned, so a short read
            // at the end of the stream still adds the full amount.
            _count += (uint)count;
            return base.ReadBytes(count);
        }

        public virtual
        uint
        Count
        {
            get
            {
                return _count;
            }
        }
    }
}
