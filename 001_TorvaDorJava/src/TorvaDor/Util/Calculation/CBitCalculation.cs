/*
 * Provides bit-set operations over an ArrayList of boxed ints, where bit n lives in element n / 32
 * at position n % 32; bit 37, for example, is bit 5 of element 1. The setters and the binary
 * operations grow the target list with zeros as needed. The binary operations change their first
 * argument in place and leave the second untouched.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TorvaDor.Util.Calculation
{
    public
    class CBitCalculation
    {
        public
        CBitCalculation()
        {
        }

        /// <summary>
        /// Overwrites every existing element with the same 32-bit pattern and never changes the
        /// length.
        /// </summary>
        public static
        void
        init(ArrayList bit_list, int init_bit32)
        {
            for(int index = 0; index < bit_list.Count; ++index)
            {
                bit_list[index] = init_bit32;
            }
        }

        public static
        void
        set(
            ArrayList bit_value_list, 
            int bit_pos, 
            [MarshalAs(UnmanagedType.U1)]
            Boolean set_bit
        )
        {
            int index = bit_pos / 32;
            while (bit_value_list.Count <= index)
            {
                bit_value_list.Add(0);
            }
            int value = Convert.ToInt32( bit_value_list[index] );
            int new_bit = bit_pos % 32;
            if (set_bit )
            {
                // Clears the bit, then ORs in 1 or 0; value 0b1010 with bit 1 and false gives
                // 0b1000.
                bit_value_list[index] = (~(1 << new_bit) & value) | (set_bit?1:0) << new_bit;
            }
            else
            {
                bit_value_list[index] = (~(1 << new_bit) & value) | (set_bit?1:0) << new_bit;
            }
        }

        /// <summary>
        /// Elements of set_bit_list beyond value_bit_list's length keep their old values, so the
        /// result equals the source only when the target was no longer than it.
        /// </summary>
        public static
        void
        set(
        ArrayList set_bit_list, 
        ArrayList value_bit_list
        )
        {
            while (set_bit_list.Count < value_bit_list.Count )
            {
                set_bit_list.Add(0);
            }
            for (int index = 0; index < value_bit_list.Count; ++index )
            {
                set_bit_list[index] = value_bit_list[index];
            }
        }

        public static
        void
        set(
            ArrayList value_list,
            int store_num
        )
        {
            int index = store_num / 32;
            while (value_list.Count <= index)
            {
                value_list.Add(0);
            }
            int temp = Convert.ToInt32(value_list[index]);
            // Only ever turns a bit on; store_num 33 sets bit 1 of element 1, giving that element
            // the value 2 when it was 0.
            value_list[index] = (1 << (store_num % 32)) | temp;
        }

        /// <summary>
        /// Union in place; elements past the end of list are unchanged.
        /// </summary>
        public static
        void
        add(
            ArrayList add_list, 
            ArrayList list
        )
        {
            while (add_list.Count < list.Count )
            {
                add_list.Add(0);
            }
            for (int index = 0; index < list.Count; ++index )
            {
                int temp1 = Convert.ToInt32(add_list[index]);
                int temp2 = Convert.ToInt32(list[index]);
                add_list[index] = (temp2 | temp1);
            }
        }

        public static
        void
        sub(
            ArrayList sub_list, 
            ArrayList list
        )
        {
            while (sub_list.Count < list.Count )
            {
                sub_list.Add(0);
            }
            for (int index = 0; index < list.Count; ++index )
            {
                int temp1 = Convert.ToInt32(sub_list[index]);
                int temp2 = Convert.ToInt32(list[index]);
                // Clears in sub_list every bit set in list; 0b1110 minus 0b0110 gives 0b1000.
                sub_list[index] = ( ~temp2 & temp1 );
            }
        }

        public static
        void
        and(
            ArrayList and_list, 
            ArrayList list
        )
        {
            while (and_list.Count < list.Count)
            {
                and_list.Add(0);
            }
            int index = 0;
            for (; index < list.Count; ++index)
            {
                int temp1 = Convert.ToInt32(and_list[index]);
                int temp2 = Convert.ToInt32(list[index]);
                and_list[index] = (temp2 & temp1);
            }
            // Elements beyond list's length are zeroed, because missing elements count as zero in
            // an intersection.
            for (; index < and_list.Count; ++index)
            {
                and_list[index] = 0;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static
        bool
        contain(
            ArrayList bit_list, 
            int pos
        )
        {
            // A position past the end of the list reports false through the caught
            // ArgumentOutOfRangeException.
            try
            {
                int index = pos / 32;
                int value = Convert.ToInt32(bit_list[index]);
                int value2 = ((1 << (pos % 32)) & value);
                if (value2 != 0)
                {
                    return true;
                }
            }
            catch(ArgumentOutOfRangeException )
            {
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static
        bool
        equal(
            ArrayList bit_list1, 
            ArrayList bit_list2
        )
        {
            // Compares element by element, so [5] and [5, 0] are unequal even though they hold the
            // same bits.
            if (bit_list1.Count != bit_list2.Count)
            {
                return false;
            }
            for (int index = 0; index < bit_list1.Count; ++index)
            {
                if (!bit_list1[index].Equals(bit_list2[index]))
                    return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static
        bool
        equal(
            ArrayList bit_list,
            int bit32
        )
        {
            // True only when element 0 equals bit32 and all later elements are 0, so [4, 0, 0]
            // matches 4; an empty list is false even for 0.
            if (bit_list.Count == 0) return false;
            if ( !bit_list[0].Equals(bit32) ) return false;
            for (int index = 1; index < bit_list.Count; ++index)
            {
                if ( !bit_list[index].Equals(0) )
                    return false;
            }
            return true;
        }
    }
}
