/*
 * Checks that EventCategory keys match in a dictionary only when both the category and the
 * sub-category agree, with an omitted sub-category counting as (BitField) 0, and that hasCategory
 * matches on any shared category bit while hasSubCategory looks only at the sub-category.
 */
using System.Collections.Generic;
using framework.events;
using framework.utilities;
using Xunit;

namespace Tests
{
    public class BitFieldTests
    {
        [Fact]
        public void CategoriesWithAndWithoutSubCategoryAreDictionaryKeys()
        {
            var handlers = new Dictionary<EventCategory, string>
            {
                [new EventCategory(Categories.F_INPUT)] = "input",
                [new EventCategory(Categories.F_UI, Categories.F_DEBUG)] = "debug ui",
            };

            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_INPUT)));
            // An explicit zero sub-category must find the key built without one, so both
            // constructors have to give equal keys.
            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, (BitField) 0)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_PLAYER)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_INPUT, Categories.F_DEBUG)));
            Assert.True(handlers.ContainsKey(new EventCategory(Categories.F_UI, Categories.F_DEBUG)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_UI, Categories.F_INPUT)));
            Assert.False(handlers.ContainsKey(new EventCategory(Categories.F_UI)));
        }

        [Fact]
        public void HasCategoryMatchesAnySharedBitWhileHasSubCategoryNeedsASubCategory()
        {
            // Raw bits 0b101: the asserts below expect them to share a bit with F_INPUT and with
            // F_PLAYER, but none with F_GAMEPLAY or F_DEBUG.
            EventCategory category = new EventCategory((BitField) 0b101, Categories.F_DEBUG);
            EventCategory without = new EventCategory(Categories.F_INPUT);

            Assert.True(category.hasCategory(Categories.F_INPUT));
            Assert.True(category.hasCategory(new EventCategory(Categories.F_PLAYER)));
            Assert.False(category.hasCategory(Categories.F_GAMEPLAY));
            // F_DEBUG is only this value's sub-category, so hasCategory must not look at the
            // sub-category.
            Assert.False(category.hasCategory(Categories.F_DEBUG));

            Assert.True(category.hasSubCategory(Categories.F_DEBUG));
            Assert.False(category.hasSubCategory(Categories.F_UI));
            // F_INPUT is in the main bits, yet hasSubCategory must not match it.
            Assert.False(category.hasSubCategory(Categories.F_INPUT));
            // A category built without a sub-category matches no sub-category at all.
            Assert.False(without.hasSubCategory(Categories.F_INPUT));
        }
    }
}
