/*
 * Declares one plain EventHandler event, ShowEntireConditionText, for implementers to raise.
 */
using System;

namespace NorreRex.UI.Interfaces
{
    public interface IShowEntireConditionText
    {
        event EventHandler ShowEntireConditionText;
    }
}
