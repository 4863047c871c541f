/*
 * Holds one QQ account record: number, password, login status, auto-login flag, error count and
 * last time, all as settable properties.
 */
using System;

namespace Dapper
{
    public class Account
    {
        public Account() { }
        public Int64 Id { get; set; }
        public Int64 QQ { get; set; }
        public String Password { get; set; }
        public String LoginStatus { get; set; }
        public bool AutoLogin { get; set; }
        public Int64 ErrorCount { get; set; }
        public DateTime LastTime { get; set; }
    }
}
