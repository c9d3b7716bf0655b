using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// Judges the running environment: the active configuration of the Visual Studio that runs
    /// this process (see EnvironmentInfo). Without one, IsDebugging is false and the name null.
    /// </summary>
    public class EnvironmentInfoJudge : ObjectJudge
    {
        private readonly EnvironmentInfo _environmentInfo;

        public EnvironmentInfoJudge()
            : this(new EnvironmentInfo())
        {
        }

        private EnvironmentInfoJudge(EnvironmentInfo anInfo)
            : base(anInfo, "Environment")
        {
            _environmentInfo = anInfo;
        }

        public StringJudge ActiveCofigurationName
        {
            get
            {
                StringJudge result = new StringJudge(_environmentInfo.ActiveConfigName, TargetName);
                BindFailedInfoChangedEvent(result, "ActiveConfigurationName");
                return result;
            }
        }

        public bool IsDebugging
        {
            get
            {
                if (!_environmentInfo.IsDebugging)
                {
                    OnFailedInfoChanged("debugging");
                    return false;
                }
                return true;
            }
        }
    }
}
