/*
 * Empty abstract base class with no members or behaviour.
 */
namespace tellatro.e_Sklepy.Shoper.Model
{
    public abstract class ShoperEntity
    {
    }

}
