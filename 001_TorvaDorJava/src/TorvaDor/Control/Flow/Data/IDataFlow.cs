/*
 * Contract for a flow node that carries its id, reach and live/dead CDataFlowInfo records, and the
 * list of data items it holds.
 */
using System.Collections;
using TorvaDor.Util.Calculation;

namespace TorvaDor.Control.Flow.Data
{
    public
	interface IDataFlow
	{
        int getDataId();

        CDataFlowInfo DataReachInfo
        {
            get;
            set;
        }

        CDataFlowInfo DataLiveDeadInfo
        {
            get;
            set;
        }

        ArrayList Data
        {
            get;
            set;
        }
	}
}
