using System;

namespace framework.utilities {
    /// <summary>
    /// A set of up to 32 bits. new BitField(n) has bit n alone set, while a cast from int keeps
    /// that int's bits, so (BitField) 0 is empty. It is a class so that an absent (null) field
    /// converts to 0 and compares with an int without throwing; EventCategory relies on this
    /// for a missing sub-category.
    /// </summary>
    public class BitField {
        private int bits;

        public bool HasValue => bits != 0;

        public BitField(int bit) {
            bits = 1 << bit;
        }

        private BitField() {
        }

        public static explicit operator BitField(int value) {
            return new BitField { bits = value };
        }

        /// <summary>
        /// A null field reads as 0.
        /// </summary>
        public static explicit operator int(BitField field) {
            return field is null ? 0 : field.bits;
        }

        /// <summary>
        /// The bits both fields share.
        /// </summary>
        public static BitField operator &(BitField left, BitField right) {
            return (BitField) ((int) left & (int) right);
        }

        public static bool operator ==(BitField field, int value) {
            return (int) field == value;
        }

        public static bool operator !=(BitField field, int value) {
            return (int) field != value;
        }

        public static bool operator >(BitField field, int value) {
            return (int) field > value;
        }

        public static bool operator <(BitField field, int value) {
            return (int) field < value;
        }

        public override bool Equals(object obj) {
            return obj is BitField other && other.bits == bits;
        }

        public override int GetHashCode() {
            return bits;
        }

        /// <summary>
        /// The bits in binary, e.g. 1000 for bit 3.
        /// </summary>
        public override string ToString() {
            return Convert.ToString(bits, 2);
        }
    }
}
