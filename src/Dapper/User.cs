/*
 * Holds one user record that pairs a QQ number with a decimal money balance.
 */
using System;

namespace Dapper
{
    internal sealed class User
    {
        public User() { }
        [Key]
        public Int64 Id { get; set; }
        public Int64 QQ { get; set; }
        public Decimal Money { get; set; }
    }
}
