/*
 * Formula field kinds numbered from one, so a zero value matches no member.
 */
namespace ZENVORIA.Formulas
{
    public enum PrimitiveFieldType
    {
        Number = 1, 
        String = 2, 
        TagSet = 3
    }
}
