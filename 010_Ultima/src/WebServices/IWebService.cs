/*
 * Generic web service contract with one method per HTTP verb plus Any. InheritedExport makes every
 * implementing type a MEF export of this interface.
 */
using System.ComponentModel.Composition;

namespace Ultima.WebServices
{
    [InheritedExport]
    public interface IWebService<TRequest>
    {
        object Get(TRequest request);
        object Put(TRequest request);
        object Post(TRequest request);
        object Delete(TRequest request);
        object Options(TRequest request);
        object Any(TRequest request);
    }
}
