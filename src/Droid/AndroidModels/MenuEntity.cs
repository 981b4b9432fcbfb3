/*
 * Holds the display name of a single menu item.
 */
namespace MeltaVo.Droid.AndroidModels
{
    public class MenuEntity
    {
        public string ItemName { get; set; }
    }

      
}
