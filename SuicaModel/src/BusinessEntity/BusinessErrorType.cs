/*
 * Business error categories; the enum declares a single member, Type, whose value is 0.
 */
namespace Suica.Model.BusinessEntity;

public enum BusinessErrorType
{
    Type,
}
