/*
 * Four user roles numbered 0 to 3 in declaration order, Observer first.
 */
namespace QuasaDex.Iodd.Csdd
{
    public enum UserLevel
    {
        Observer,
        Maintenance,
        Specialist,
        Manufacturer
    }
}
