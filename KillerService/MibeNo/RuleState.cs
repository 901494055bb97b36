/*
 * Rule states with explicit values; UNKNOWN is -1, and no member has the value 2.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum RuleState
    {
        RULESTATE_UNKNOWN = -1,
        RULESTATE_DOESNOTEXISTS = 0,
        RULESTATE_EXISTS = 1,
        RULESTATE_HIDDEN = 3
    }
}
