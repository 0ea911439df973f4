/*
 * Implemented by descriptors that emit their own initializer code through a code generation
 * helper.
 */
namespace Ultima.ClassDescriptors
{
	public interface IInitializerCodeGenerator
	{
		void GenerateInitializerCode(CodeGenerationHelper gen);
	}
}
