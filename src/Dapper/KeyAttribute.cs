/*
 * Marks key properties: left out of insert/update columns, used in WHERE clauses.
 */
namespace Dapper
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : System.Attribute
    {

    }
}
