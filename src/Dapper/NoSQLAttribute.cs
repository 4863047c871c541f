/*
 * Marks properties that every SQL builder here skips completely.
 */
namespace Dapper
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class NoSQLAttribute : System.Attribute
    {

    }
}
