/*
 * Describes which categories an event or handler belongs to: a main BitField plus an optional
 * subcategory stored as a nested EventCategory. Categories lists the built-in category types and
 * their BitField constants. Value equality and hashing cover both the main category and the
 * subcategory, which lets EventDispatch use categories as dictionary keys. hasCategory and
 * hasSubCategory test for overlap with a given field.
 */
using System.Collections.Generic;
using framework.utilities;

#nullable enable
namespace framework.events
{
    public static class Categories
    {
        public enum CategoryType
        {
            INPUT, GAMEPLAY, PLAYER, DEBUG, UI
        }
        
        /// <summary>
        /// Counts the built-in enum members, so it is 5, the first value not taken by INPUT through
        /// UI.
        /// </summary>
        public static readonly int USER_CATEGORY_TYPE = System.Enum.GetValues(typeof(CategoryType)).Length;

        public static readonly BitField F_INPUT   = new((int) CategoryType.INPUT);
        public static readonly BitField F_GAMEPLAY = new((int) CategoryType.GAMEPLAY);
        public static readonly BitField F_PLAYER    = new((int) CategoryType.PLAYER);
        public static readonly BitField F_DEBUG   = new((int) CategoryType.DEBUG);
        public static readonly BitField F_UI      = new((int) CategoryType.UI);
    }
    
    public class EventCategory
    {
        private BitField bit_field;

        private EventCategory? sub_category;

        /// <summary>
        /// Goes through the int conversion, building a category from a BitField cast of 0.
        /// </summary>
        public static EventCategory Empty => (EventCategory) 0;
        public bool isEmpty => !bit_field.HasValue;
        
        public BitField Category => bit_field;
        public BitField? SubCategory => sub_category?.Category;
        
        public static implicit operator EventCategory(int value)
        {
            return new EventCategory((BitField) value);
        }
        
        public static implicit operator EventCategory(BitField bitField) => new EventCategory(bitField);

        public EventCategory(BitField mainCategory)
        {
            bit_field = mainCategory;
        }

        /// <summary>
        /// A subcategory with no value is dropped, so the result equals a category built from the
        /// main field alone.
        /// </summary>
        public EventCategory(BitField mainCategory, BitField subCategory)
        {
            bit_field = mainCategory;

            if (subCategory.HasValue)
            {
                sub_category = new(subCategory);
            }
        }

        /// <summary>
        /// Ignores subcategories
        /// </summary>
        public bool hasCategory(BitField field)
        {
            // Compares only the main fields, returning true when combining them with & gives a
            // result above zero.
            return (Category & field) > 0;
        }

        /// <summary>
        /// Checks if the incoming main category is contained in this main category, ignoring subcategories
        /// </summary>
        public bool hasCategory(EventCategory category)
        {
            return hasCategory(category.Category);
        }

        /// <summary>
        /// Has subcategory
        /// Requires for a subcategory to have been set on creation
        /// </summary>
        public bool hasSubCategory(BitField field)
        {
            // A category built without a subcategory, or with an empty main field, never matches a
            // subcategory.
            if (isEmpty || sub_category == null)
            {
                return false;
            }
            
            return sub_category.hasCategory(field);
        }

        /// <summary>
        /// Check if the event category belongs to the subcategory
        /// Requires for a subcategory to have been set on creation
        /// </summary>
        public bool hasSubCategory(EventCategory category)
        {
            return hasSubCategory(category.Category);
        }

        public override bool Equals(object? obj)
        {
            var other = obj as EventCategory;
            
            // A category with a subcategory never equals one without a subcategory, whatever the
            // main fields hold.
            if (SubCategory == null && other.SubCategory != null ||
                SubCategory != null && other.SubCategory == null)
            {
                return false;
            }

            return Category == (int) other.Category && SubCategory == (int) other.SubCategory;
        }

        public override int GetHashCode()
        {
            var hashCode = -274233507;
            hashCode = hashCode * -1521134295 + EqualityComparer<BitField>.Default.GetHashCode(bit_field);
            // The nested category is hashed through its own GetHashCode, so categories that are
            // equal on both levels hash alike.
            hashCode = hashCode * -1521134295 + EqualityComparer<EventCategory?>.Default.GetHashCode(sub_category);
            return hashCode;
        }

        public override string ToString()
        {
            string category = string.Empty;
            
            if (SubCategory != null)
            {
                // Renders as "[ main, sub ]" or as "[ main ]".
                category += $"[ {Category.ToString()}, {SubCategory.ToString()} ]";
            }
            else
            {
                category += $"[ {Category.ToString()} ]";
            }
            return category;
        }

    }
}
