namespace CysaDex.Core.Tests
{
    // The result that an ITest hands to its callback
    public class Test
    {
    }
}
