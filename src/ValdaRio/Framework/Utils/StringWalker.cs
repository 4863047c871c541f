/*
 * Steps through a string one character per MoveNext call and tracks whether the current character
 * follows an unescaped backslash. Index starts at -1, so CurrentChar means something only after
 * MoveNext returns true.
 */
using System;

namespace ValdaRio.Framework.Utils
{
    public class StringWalker
    {
        // 原始字符串
        private readonly string _source;
        private int _index;
        private bool _isEscaped;
        private char _currentChar;

        public StringWalker(string s)
        {
            _source = s;
            Index = -1;
        }

        // 移动个数
        public int Index { get { return _index; } private set { _index = value; } }

        // 是否已经转义标志
        public bool IsEscaped { get { return _isEscaped; } private set { _isEscaped = value; } }

        // 当前扫描字符
        public char CurrentChar { get { return _currentChar; } private set { _currentChar = value; } }

        public bool MoveNext()
        {
            if (Index == _source.Length - 1)
            {
                return false;
            }

            // An escaped character escapes nothing: with two backslashes and then a quote, the
            // second backslash is escaped and the quote is not.
            if (!IsEscaped)
            {
                IsEscaped = CurrentChar == '\\';
            }
            else
            {
                IsEscaped = false;
            }

            Index++;
            CurrentChar = _source[Index];

            return true;
        }
    }
}
