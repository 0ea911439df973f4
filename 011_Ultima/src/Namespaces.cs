// Namespaces that files of this assembly only import.
namespace Ultima.Resources { }
namespace Ultima.Entities { }
