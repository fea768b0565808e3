using System.Collections.Generic;
using framework.events;
using framework.utilities;
using Xunit;

namespace Tests
{
    public class BitFieldTests
    {
        [Fact]
        public void ConstructorSetsOneBitWhileIntCastKeepsBits()
        {
            Assert.Equal(8, (int) new BitField(3));
            Assert.Equal(5, (int) (BitField) 5);
            Assert.True(new BitField(0).HasValue);
            Assert.False(((BitField) 0).HasValue);
        }

        [Fact]
        public void AndGivesSharedBits()
        {
            Assert.True(((BitField) 6 & (BitField) 3) == 2);
            Assert.False((new BitField(1) & new BitField(2)) > 0);
        }

        [Fact]
        public void NullBitFieldReadsAsZero()
        {
            BitField missing = null;

            Assert.Equal(0, (int) missing);
            Assert.True(missing == 0);
        }

        [Fact]
        public void EqualityAndHashFollowTheBits()
        {
            Assert.Equal(new BitField(2), (BitField) 4);
            Assert.Equal(new BitField(2).GetHashCode(), ((BitField) 4).GetHashCode());
            Assert.NotEqual(new BitField(2), new BitField(3));
        }

        [Fact]
        public void CategoryWithoutSubCategoryIsADictionaryKey()
        {
            var handlers = new Dictionary<EventCategory, string> { [new EventCategory(Categories.F_INPUT)] = "input" };

            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_INPUT)));
            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, (BitField) 0)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_UI)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, Categories.F_DEBUG)));
        }

        [Fact]
        public void CategoryWithSubCategoryIsADictionaryKey()
        {
            var handlers = new Dictionary<EventCategory, string> { [new EventCategory(Categories.F_INPUT, Categories.F_DEBUG)] = "debug input" };

            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, Categories.F_DEBUG)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, Categories.F_UI)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_INPUT)));
        }

        [Fact]
        public void HasCategoryMatchesAnySharedBitAndIgnoresSubCategory()
        {
            EventCategory category = new EventCategory((BitField) 0b101, Categories.F_DEBUG);

            Assert.True(category.hasCategory(Categories.F_INPUT));
            Assert.True(category.hasCategory(new EventCategory(Categories.F_PLAYER)));
            Assert.False(category.hasCategory(Categories.F_GAMEPLAY));
            Assert.False(category.hasCategory(Categories.F_DEBUG));
        }

        [Fact]
        public void HasSubCategoryNeedsASubCategory()
        {
            EventCategory with = new EventCategory(Categories.F_INPUT, Categories.F_DEBUG);
            EventCategory without = new EventCategory(Categories.F_INPUT);

            Assert.True(with.hasSubCategory(Categories.F_DEBUG));
            Assert.False(with.hasSubCategory(Categories.F_UI));
            Assert.False(with.hasSubCategory(Categories.F_INPUT));
            Assert.False(without.hasSubCategory(Categories.F_INPUT));
        }

        [Fact]
        public void EmptyHasNoCategory()
        {
            EventCategory empty = EventCategory.Empty;

            Assert.True(empty.isEmpty);
            Assert.False(new EventCategory(Categories.F_INPUT).isEmpty);
            Assert.False(empty.hasCategory(Categories.F_INPUT));
            Assert.False(empty.hasSubCategory(Categories.F_INPUT));
            Assert.Equal((EventCategory) 0, empty);
            Assert.NotEqual(new EventCategory(Categories.F_INPUT), empty);
        }

        [Fact]
        public void ToStringWorksWithAndWithoutSubCategory()
        {
            Assert.Equal("[ 1 ]", new EventCategory(Categories.F_INPUT).ToString());
            Assert.Equal("[ 1, 1000 ]", new EventCategory(Categories.F_INPUT, Categories.F_DEBUG).ToString());
        }
    }
}
