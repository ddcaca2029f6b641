/*
 * Declares a message class for logs that currently holds no constants.
 */
namespace ConstantManager.Exceptions
{
    public class LogExceptionConstant
    {
    }
}
