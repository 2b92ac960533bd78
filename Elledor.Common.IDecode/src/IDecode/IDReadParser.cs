/*
 * Routes parsed scan results to attached listeners by result type. Destinations are kept in a
 * dictionary keyed by their destination ID. On attach, each handler interface a destination
 * implements has its method subscribed to the matching private event, and detach reverses this.
 * OnDataParsed casts an OK result's payload to the wrapper for its result type and raises that
 * event, or raises the error event for a ParserException result. Attach, detach, detach-all and
 * listing share one lock, while OnDataParsed reads and raises the events without taking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IDecode.PC;
using Elledor.Common.ReadParsing;

namespace Elledor.Common.IDecode
{
    public sealed class IDReadParser : BasicIDReadParser,IReadParserEventManager
    {
        /// <summary>
        /// There is one handler signature per result kind. DriverLicense and Unknown both carry
        /// stAllData payloads, while the error handler gets the Exception itself.
        /// </summary>
        public delegate void IElledorScanIDCodeCreditCardEventHandler(object sender,IDecodeParserEventArgs<stCCItems> e);
        public delegate void IElledorScanIDCodeDriverLicenseEventHandler(object sender,IDecodeParserEventArgs<stAllData> e);
        public delegate void IElledorScanIDCodeMilitaryIDEventHandler(object sender,IDecodeParserEventArgs<stDODItems> e);
        public delegate void IElledorScanIDCodeINSEmployeeAuthCardEventHandler(object sender,IDecodeParserEventArgs<stINSEmpAuthItems> e);
        public delegate void IElledorScanIDCodeUnknownEventHandler(object sender,IDecodeParserEventArgs<stAllData> e);
        public delegate void IElledorScanIDCodeErrorEventHandler(object sender,ParserScanEventArgs<Exception> e);
        /// <summary>
        /// These events are private, so handlers can only be added through EventDestinationAttach
        /// and removed through the detach methods. A null event means it has no subscribers.
        /// </summary>
        private event IElledorScanIDCodeCreditCardEventHandler ElledorScanIDCodeCreditCard;
        private event IElledorScanIDCodeDriverLicenseEventHandler ElledorScanIDCodeDriverLicense;
        private event IElledorScanIDCodeMilitaryIDEventHandler ElledorScanIDCodeMilitaryID;
        private event IElledorScanIDCodeINSEmployeeAuthCardEventHandler ElledorScanIDCodeINSEmployeeAuthCard;
        private event IElledorScanIDCodeUnknownEventHandler ElledorScanIDCodeUnknown;
        private event IElledorScanIDCodeErrorEventHandler ElledorScanIDCodeError;
        /// <summary>
        /// Registry of attached destinations by ID. An ID already present is not added again, so a
        /// second destination with the same ID gets no subscriptions.
        /// </summary>
        private Dictionary<string,IReadParserEventDestination> _ParserEventsDestinations = new Dictionary<string,IReadParserEventDestination>();
        /// <summary>
        /// Guards the registry and the event subscriptions made while changing it.
        /// </summary>
        private object _ParserEventsDestinationslock = new object();
        public IDReadParser(Checker checker) : base(checker)
        {
        }
        /// <summary>
        /// Registers the destination and subscribes its handlers while holding the lock. Reading
        /// the ID of a null destination throws, and a null ID makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public void EventDestinationAttach(IReadParserEventDestination destination)
        {
            lock(_ParserEventsDestinationslock)
            {
                if(_ParserEventsDestinations != null && !_ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID )) 
                {
                    _ParserEventsDestinations.Add(destination.iReadParserEventDestination_DestinationID,destination);
                    // Each interface is tested separately rather than with else-if. A destination
                    // implementing, for example, both the credit card and error interfaces is
                    // therefore subscribed to both events.
                    IElledorScanIDCodeCreditCard creditCardDestination;
                    if((creditCardDestination = destination as IElledorScanIDCodeCreditCard) != null)
                    {
                        ElledorScanIDCodeCreditCard += creditCardDestination.ElledorScanIDCodeCreditCard;
                    }
                    IElledorScanIDCodeDriverLicense driverLicenseDestination;
                    if((driverLicenseDestination = destination as IElledorScanIDCodeDriverLicense) != null)
                    {
                        ElledorScanIDCodeDriverLicense += driverLicenseDestination.ElledorScanIDCodeDriverLicense;
                    }
                    IElledorScanIDCodeMilitaryID militaryIDDestination;
                    if((militaryIDDestination = destination as IElledorScanIDCodeMilitaryID) != null)
                    {
                        ElledorScanIDCodeMilitaryID += militaryIDDestination.ElledorScanIDCodeMilitaryID;
                    }
                    IElledorScanIDCodeINSEmployeeAuthCard insEmployeeAuthCardDestination;
                    if((insEmployeeAuthCardDestination = destination as IElledorScanIDCodeINSEmployeeAuthCard) != null)
                    {
                        ElledorScanIDCodeINSEmployeeAuthCard += insEmployeeAuthCardDestination.ElledorScanIDCodeINSEmployeeAuthCard;
                    }
                    IElledorScanIDCodeUnknown unknownDestination;
                    if((unknownDestination = destination as IElledorScanIDCodeUnknown) != null)
                    {
                        ElledorScanIDCodeUnknown += unknownDestination.ElledorScanIDCodeUnknown;
                    }
                    IElledorScanIDCodeError errorDestination;
                    if((errorDestination = destination as IElledorScanIDCodeError) != null)
                    {
                        ElledorScanIDCodeError += errorDestination.ElledorScanIDCodeError;
                    }
                }
            }

        }
        /// <summary>
        /// Unsubscribes the handlers of the given destination using the same interface tests as
        /// attach. The callers hold the lock and have confirmed the ID is registered. Removing a
        /// delegate that was never subscribed leaves the event unchanged.
        /// </summary>
        private void EventDestinationDetach_private(IReadParserEventDestination destination)
        {
            IElledorScanIDCodeCreditCard creditCardDestination;
            if((creditCardDestination = destination as IElledorScanIDCodeCreditCard) != null)
            {
                ElledorScanIDCodeCreditCard -= creditCardDestination.ElledorScanIDCodeCreditCard;
            }
            IElledorScanIDCodeDriverLicense driverLicenseDestination;
            if((driverLicenseDestination = destination as IElledorScanIDCodeDriverLicense) != null)
            {
                ElledorScanIDCodeDriverLicense -= driverLicenseDestination.ElledorScanIDCodeDriverLicense;
            }
            IElledorScanIDCodeMilitaryID militaryIDDestination;
            if((militaryIDDestination = destination as IElledorScanIDCodeMilitaryID) != null)
            {
                ElledorScanIDCodeMilitaryID -= militaryIDDestination.ElledorScanIDCodeMilitaryID;
            }
            IElledorScanIDCodeINSEmployeeAuthCard insEmployeeAuthCardDestination;
            if((insEmployeeAuthCardDestination = destination as IElledorScanIDCodeINSEmployeeAuthCard) != null)
            {
                ElledorScanIDCodeINSEmployeeAuthCard -= insEmployeeAuthCardDestination.ElledorScanIDCodeINSEmployeeAuthCard;
            }
            IElledorScanIDCodeUnknown unknownDestination;
            if((unknownDestination = destination as IElledorScanIDCodeUnknown) != null)
            {
                ElledorScanIDCodeUnknown -= unknownDestination.ElledorScanIDCodeUnknown;
            }
            IElledorScanIDCodeError errorDestination;
            if((errorDestination = destination as IElledorScanIDCodeError) != null)
            {
                ElledorScanIDCodeError -= errorDestination.ElledorScanIDCodeError;
            }
        }
        /// <summary>
        /// Unsubscribes first and then drops the registry entry; an unregistered ID does nothing.
        /// </summary>
        public void EventDestinationDetach(IReadParserEventDestination destination)
        {
            lock(_ParserEventsDestinationslock)
            {
                if(_ParserEventsDestinations != null && _ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID)) 
                {
                    EventDestinationDetach_private(destination);
                    _ParserEventsDestinations.Remove(destination.iReadParserEventDestination_DestinationID);
                }
            }
        }

        /// <summary>
        /// The IDs are copied under the lock and the array is built after the lock is released.
        /// Callers get a snapshot that later attaches and detaches do not change, and an empty
        /// array when nothing is attached.
        /// </summary>
        public String[] EventDestinationsAttached() 
        {
            List<String> eventinglist = null;
            lock(_ParserEventsDestinationslock)
            {
                if(_ParserEventsDestinations != null) 
                {
                    eventinglist = new List<String>(_ParserEventsDestinations.Keys);
                }
            }
            if(eventinglist != null) 
            {
                return eventinglist.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Unsubscribes every registered destination and then clears the registry, all within one
        /// hold of the lock so no attach can interleave.
        /// </summary>
        public void EventDestinationDetachAll()
        {
            lock(_ParserEventsDestinationslock)
            {
                if(_ParserEventsDestinations != null)
                {
                    var eventinglist = new List<String>(_ParserEventsDestinations.Keys);
                    foreach(var key in eventinglist) {
                        EventDestinationDetach_private(_ParserEventsDestinations[key]);
                    }
                    _ParserEventsDestinations.Clear();
                }
            }
        }
        /// <summary>
        /// Returns true only if an event was raised. Handlers run synchronously on the calling
        /// thread in subscription order, and an exception thrown by a handler propagates out of
        /// this method. Example: a CreditCard result when only driver license destinations are
        /// attached returns false.
        /// </summary>
        public Boolean OnDataParsed(ReadParserResult parsedresult) 
        {
            Boolean handled = false;
            // Result codes other than OK and ParserException, and result types not listed in the
            // switch, fall through with handled left false.
            if(parsedresult.ResultCode == ReadParserResult.ParseCode.OK)
            {
                switch(parsedresult.ResultType)
                {
                    case ReadParserResult.ParseType.CreditCard :
                        if(ElledorScanIDCodeCreditCard != null) 
                        {
                            // The cast expects Result to hold an IdTypeWrapper of the type
                            // matching ResultType.
                            ElledorScanIDCodeCreditCard(this,new IDecodeParserEventArgs<stCCItems>((IdTypeWrapper<stCCItems>)parsedresult.Result));
                            handled = true;
                        }
                        break;
                    case ReadParserResult.ParseType.DriverLicense :
                        if(ElledorScanIDCodeDriverLicense != null) 
                        {
                            ElledorScanIDCodeDriverLicense(this,new IDecodeParserEventArgs<stAllData>((IdTypeWrapper<stAllData>)parsedresult.Result));
                            handled = true;
                        }
                        break;
                    case ReadParserResult.ParseType.MilitaryID :
                        if(ElledorScanIDCodeMilitaryID != null) 
                        {
                            ElledorScanIDCodeMilitaryID(this,new IDecodeParserEventArgs<stDODItems>((IdTypeWrapper<stDODItems>)parsedresult.Result));
                            handled = true;
                        }
                        break;
                    case ReadParserResult.ParseType.INSEmployeeAuthCard :
                        if(ElledorScanIDCodeINSEmployeeAuthCard != null) 
                        {
                            ElledorScanIDCodeINSEmployeeAuthCard(this,new IDecodeParserEventArgs<stINSEmpAuthItems>((IdTypeWrapper<stINSEmpAuthItems>)parsedresult.Result));
                            handled = true;
                        }
                        break;
                    // Shares the stAllData payload type with DriverLicense but is raised on its
                    // own event, so only destinations implementing the Unknown interface receive
                    // it.
                    case ReadParserResult.ParseType.Unknown :
                        if(ElledorScanIDCodeUnknown != null) 
                        {
                            ElledorScanIDCodeUnknown(this,new IDecodeParserEventArgs<stAllData>((IdTypeWrapper<stAllData>)parsedresult.Result));
                            handled = true;
                        }
                        break;
                }
            }
            else if (parsedresult.ResultCode == ReadParserResult.ParseCode.ParserException)
            {
                // Needs both a subscriber and a non-null Error; a ParserException result without
                // an Error is reported as unhandled.
                if (ElledorScanIDCodeError != null && parsedresult.Error != null)
                {
                    ElledorScanIDCodeError(this, new ParserScanEventArgs<Exception>(parsedresult.Error));
                    handled = true;
                }
            }
            return handled;
        }

    }
}
