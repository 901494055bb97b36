using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.RuleState")]
    public enum RuleState
    {
        RULESTATE_UNKNOWN = -1,
        RULESTATE_DOESNOTEXISTS = 0,
        RULESTATE_EXISTS = 1,
        RULESTATE_HIDDEN = 3
    }
}
