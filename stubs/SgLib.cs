/*
 * Stands in for the SgLib namespace of a utility plug-in that GameManager.cs names and uses nothing
 * of.
 */
namespace SgLib
{
}
