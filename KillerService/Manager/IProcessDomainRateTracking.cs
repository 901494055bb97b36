/*
 * Internal contract that switches rate tracking on or off and maps a list of process and domain
 * records to a processed list.
 */
using System.Collections.Generic;

namespace KillerService
{
    internal interface IProcessDomainRateTracking
    {
        bool EnableRateTracking { get; set; }
        List<IProcessDomainInfo> ProcessForRate(List<IProcessDomainInfo> listProcessDomainInfo);
    }
}
