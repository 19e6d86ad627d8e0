/*
 * Stand-in for MahApps.Metro namespaces that the client imports but takes nothing from: declared
 * empty so that the using directives compile.
 */
namespace MahApps.Metro { }
