/*
 * Base for items a player can hold: equip and unequip set the IsEquipped flag, activate or
 * deactivate the GameObject and call the subclass hook. Start copies InitialEquipped into the
 * flag, then calls onStart before onUnEquip, so subclass setup exists when the unequip hook first
 * runs. The GameObject's active state is not changed there.
 */
using UnityEngine;

namespace cynoro
{
    public abstract class Equipment : MonoBehaviour
    {
        public bool IsEquipped { get { return is_equipped; } }
        public Sprite Icon { get { return InventoryIcon; } }

        [SerializeField] private bool InitialEquipped;
        [SerializeField] private Sprite InventoryIcon;

        private bool is_equipped;

        private void Start()
        {
            is_equipped = InitialEquipped;
            onStart();
            onUnEquip();
        }

        public void equip()
        {
            is_equipped = true;
            gameObject.SetActive(true);
            onEquip();
        }

        public void unequip()
        {
            is_equipped = false;
            gameObject.SetActive(false);
            onUnEquip();
        }

        protected abstract void onStart();
        protected abstract void onEquip();
        protected abstract void onUnEquip();
    }
}
