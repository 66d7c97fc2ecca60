/*
 * An empty PowerUp subclass that inherits the base Effect and Update, which do nothing.
 */
namespace LeapOfFaith
{
    class CloudOrb : PowerUp
    {
    }
}
