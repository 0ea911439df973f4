/*
 * Declares sample operations covering version text, a database action, nested transactions and
 * authorization.
 */
namespace Ultima
{
    public interface ISampleService
    {
        string PrintVersion();

        void TestSimpleDatabaseAction();

        void TestNestedTransaction(bool failMainTransaction);

        void TestAuthManager();
    }
}
