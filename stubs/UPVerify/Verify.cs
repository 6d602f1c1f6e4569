// Stand-in for the maker's library UPVerify, which cannot be had.
namespace UPVerify
{
    public enum VERIFY_LEVEL
    {
        ERROR,
        WARNING
    }

    public enum VERIFY_CODE
    {
        V2_DOVAR_NAME,
        V2_DOVAR_DONAME_LIMIT,
        V2_DOVAR_DONAME_SPACE,
        V2_DOVAR_DOTYPE_MISSING_VALUE,
        V2_DOVAR_DONR_LIMIT_RANGE,
        E500030
    }

    /// <summary>One finding of a check: how bad, which rule, a short and a long text, and the object checked.</summary>
    public class VerifyResult
    {
        public VerifyResult(VERIFY_LEVEL level, VERIFY_CODE code, string shortDesc, string longDesc, object source = null)
        {
            Level = level;
            Code = code;
            ShortDesc = shortDesc;
            LongDesc = longDesc;
            Source = source;
        }

        public VERIFY_LEVEL Level { get; }
        public VERIFY_CODE Code { get; }
        public string ShortDesc { get; }
        public string LongDesc { get; }
        public object Source { get; }
    }
}
