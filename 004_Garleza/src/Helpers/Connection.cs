/*
 * Tracks a link between two connectables, each a pin or a filter, inside a graph. It records
 * whether they are joined and which endpoint pins carry the link. The constructor only probes the
 * current state: InternalIsConnected walks downstream from the source's output pins, recursing
 * through owner filters, and stores the outer output pin and the sink pin in connectedPin1 and
 * connectedPin2. Connect picks an InternalConnect overload from the pin or filter kinds and tries
 * pin pairs until the graph accepts one. CreateNewConnection builds a chain through intermediate
 * filters. DisconnectFiltersInChain uses IntermediateFilterList to tear a chain down from the sink
 * end back to the source.
 */
using System.Collections;
using System.Windows.Forms;
using Garleza.Utilities;

namespace Garleza.Helpers
{
	public partial class Connection
	{
		/// <summary>
		/// Set when the connection is constructed and when Connect joins a pair of pins; Disconnect
		/// clears it.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				return connected;
			}
		} //--end of IsConnected

		/// <summary>
		/// Prefers the output pin found by the last successful probe. Before that, a pin endpoint
		/// yields itself and a filter endpoint yields null.
		/// </summary>
		public Pin SourcePin
		{
			get
			{
				if (connectedPin1 != null)
					return connectedPin1;

				if (connectableObject1 is Pin)
					return (Pin)connectableObject1;

				else return null;
			}
		} //--end of SourcePin

		/// <summary>
		/// Mirrors SourcePin for the sink side. After a probe through intermediate filters, this is
		/// the pin at the far end of the chain, not an input of the next filter.
		/// </summary>
		public Pin SinkPin
		{
			get
			{
				if (connectedPin2 != null)
					return connectedPin2;

				if (connectableObject2 is Pin)
					return (Pin)connectableObject2;

				else return null;
			}
		}//--end of SinkPin

		/// <summary>
		/// Follows the chain from connectedPin1 toward connectedPin2 and collects each filter
		/// passed on the way. For source A, then B, then C, then sink pin S, it returns [B, C]. An
		/// empty list means the pins are joined directly, or the probe found no path.
		/// </summary>
		public ArrayList IntermediateFilterList
		{
			get
			{
				ArrayList	filterList = new ArrayList();
				Pin			outputPin;
				Pin			savedPin1 = connectedPin1, savedPin2= connectedPin2;

				if (IsConnected && connectedPin1 != null && connectedPin2 != null)
				{
					IPin tmp1, tmp2;
					outputPin = connectedPin1;

					while (outputPin.IsConnected)
					{
						Pin pin = outputPin.GetConnectedPin();
						if (pin == null)
							break;

						tmp1 = (IPin)pin;
						tmp2 = connectedPin2;
						// Reaching the sink pin ends the walk, so the sink's owner filter is never
						// added.
						if (tmp1 != null && tmp2!= null && tmp1 == tmp2)
							break;

						Filter filter = pin.GetOwnerFilter();

						if (filter != null)
						{
							filterList.Add(filter);
							outputPin = null;

							// Picks the first output pin of this filter from which the sink is
							// still reachable. If none is found, the walk stops.
							ArrayList outputPinList = filter.GetOutputPinList();
							for (int n = 0; n < outputPinList.Count; n++)
							{
								Pin outputPinTmp = outputPinList[n] as Pin;
								bool isConnected = InternalIsConnected(outputPinTmp, connectedPin2);

								// InternalIsConnected overwrites both pin fields as a side effect.
								// Restoring them after every probe keeps the sink test and later
								// probes aimed at the original pins.
								connectedPin1 = savedPin1;
								connectedPin2 = savedPin2;

								if (isConnected)
								{
									outputPin = outputPinTmp;
									break;
								}
							}

							if (outputPin == null)
								break;
						}
						else
							break;
					}
				}
				return filterList;
			}
		}//--end of IntermediateFilterList

		protected Connection(Graph graph, IConnectable connectable1, IConnectable connectable2, MediaType mtype)
		{
			connectedIntelligent	= false;
			connected				= false;

			connectedPin1			= null;
			connectedPin2			= null;

			connectableObject1		= connectable1;
			connectableObject2		= connectable2;
			graphBuilder			= graph;
			mediaType				= mtype;
			// A successful probe also fills connectedPin1 and connectedPin2. A failed one clears
			// them.
			connected				= InternalIsConnected(connectable1, connectable2);
		} //--end of Connection

		/// <summary>
		/// Joins the two pins, with the connection's media type when it has one; an intelligent
		/// connection without a media type lets the graph choose it.
		/// </summary>
		protected bool InternalConnect(Pin pin1, Pin pin2, bool intelligentConnect)
		{
			unsafe
			{
				IGraphBuilder* graph = graphBuilder;
				_AMMediaType* mt = mediaType == null ? null : (_AMMediaType*)mediaType;
				// Connect lets the graph insert filters between the pins, while ConnectDirect
				// joins exactly these two pins. A media type forces the direct path even when
				// intelligent connect is requested.
				int hr = intelligentConnect && mt == null ? graph->Connect(pin1, pin2) : graph->ConnectDirect(pin1, pin2, mt);

				// A negative HRESULT is a failure. It leaves connected and connectedIntelligent
				// unchanged.
				if (hr < 0)
					return false;
				connected = true;
				connectedIntelligent = intelligentConnect;
				return true;
			}
		}//--end of InternalConnect

		/// <summary>
		/// Tries each output pin of filter1 in list order, and each of those against every input of
		/// filter2. It stops at the first accepted pair, and an empty pin list gives false.
		/// </summary>
		protected bool InternalConnect(Filter filter1, Filter filter2, bool intelligentConnect)
		{
			bool connected			= false;
			ArrayList outputPinList = null;

			outputPinList = filter1.GetOutputPinList();

			for (int k = 0; k < outputPinList.Count; k++)
			{
				connected = InternalConnect(outputPinList[k] as Pin, filter2, intelligentConnect);

				if (connected)
					break;
			}

			return connected;
		}//--end of InternalConnect

		/// <summary>
		/// Offers the pin to each input pin of the filter in order until one joins.
		/// </summary>
		protected bool InternalConnect(Pin pin, Filter filter, bool intelligentConnect)
		{
			bool connected			= false;
			ArrayList inputPinList	= null;

			inputPinList = filter.GetInputPinList();

			for (int k = 0; k < inputPinList.Count; k++)
			{
				connected = InternalConnect(pin, inputPinList[k] as Pin, intelligentConnect);

				if (connected)
					break;
			}

			return connected;
		}//--end of InternalConnect

		/// <summary>
		/// Offers each output pin of the filter to the given pin in order until one joins.
		/// </summary>
		protected bool InternalConnect(Filter filter, Pin pin, bool intelligentConnect)
		{
			bool connected			= false;
			ArrayList outputPinList = null;

			outputPinList = filter.GetOutputPinList();

			for (int k = 0; k < outputPinList.Count; k++)
			{
				connected = InternalConnect(outputPinList[k] as Pin, pin, intelligentConnect);

				if (connected)
					break;
			}

			return connected;
		} //--end of InternalConnect

		/// <summary>
		/// First requires some output pin of connectable1 and some input pin of connectable2 to
		/// have a peer. Then, for each pair, it accepts a direct match. Otherwise it recurses from
		/// the peer's owner filter to the sink pin, so a path through any number of filters counts.
		/// </summary>
		protected bool InternalIsConnected(IConnectable connectable1, IConnectable connectable2)
		{
			bool		connected			= false;
			// These locals shadow the fields, which is why the fields are written through "this."
			// at the end.
			Pin			theOutputPin		= null, theSinkPin = null, connectedPin1 = null, connectedPin2 = null;
			Filter		ownerFilter1		= null;

			ArrayList outputPinList			= null;
			ArrayList inputPinList			= null;

			outputPinList					= connectable1.GetOutputPinList();
			inputPinList					= connectable2.GetInputPinList();

			for (int k = 0; k < outputPinList.Count; k++)
			{
				theOutputPin = outputPinList[k] as Pin;
				connectedPin1 = theOutputPin.GetConnectedPin();

				if (connectedPin1 != null)
				{
					connected = true;
					break;
				}
			}

			if (connected)
			{
				connected = false;

				for (int k = 0; k < inputPinList.Count; k++)
				{
					theSinkPin = inputPinList[k] as Pin;
					connectedPin2 = theSinkPin.GetConnectedPin();

					if (connectedPin2 != null)
					{
						connected = true;
						break;
					}
				}
			}

			theOutputPin = null;
			theSinkPin = null;

			// Example: A's output feeds B, and B's output feeds sink pin S. A's peer is not S, so
			// the call recurses with (B, S). There B's peer is S, so the inner call stores B's
			// output and S. Back at the outer level, connectedPin1 becomes A's output and S is
			// kept.
			if (connected)
			{
				connected = false;

				for (int k = 0; k < inputPinList.Count; k++)
				{
					connected = false;

					for (int j = 0; j < outputPinList.Count; j++)
					{
						theOutputPin = outputPinList[j] as Pin;
						theSinkPin = inputPinList[k] as Pin;

						connectedPin1 = theOutputPin.GetConnectedPin();

						if (connectedPin1 != null && theSinkPin != null)
						{
							IPin tmp1 = (IPin)connectedPin1, tmp2 = (IPin)theSinkPin;
							if (tmp1 != null && tmp2 != null && tmp1 == tmp2)
								connected = true;
							else
							{
								ownerFilter1 = connectedPin1.GetOwnerFilter();
								// Recurses from the filter that owns the downstream pin to the
								// sink pin itself. This recursive call also writes the found pins.
								connected	 = InternalIsConnected(ownerFilter1, theSinkPin);
							}
						} //--end if both pins are connected

						if (connected)
							break;
					}

					if (connected)
						break;
				} //--end of for
			} //--end of connect status query

			if (connected)
			{
				this.connectedPin1 = theOutputPin;

				// Set only when still null, so a sink pin recorded by a deeper recursive call
				// survives.
				if (this.connectedPin2 == null)
					this.connectedPin2 = theSinkPin;
			}
			else
			{
				this.connectedPin1 = null;
				this.connectedPin2 = null;
			}

			return connected;
		} //--end of InternalIsConnected

		/// <summary>
		/// Adds any endpoint or intermediate filter that has no owner graph, then connects source,
		/// each intermediate and sink in order, all with intelligent connect. Two intermediates
		/// mean three connections. On failure it undoes what was already joined and returns null.
		/// On success it returns a fresh Connection whose constructor probes the whole chain.
		/// </summary>
		public static Connection CreateNewConnection(Graph graph, IConnectable connectable1, ArrayList intermediateFilters, IConnectable connectable2, MediaType mType)
		{
			Filter				tmpFilter;
			IConnectable		previousConnectable;
			Connection			newConnection = null;
			Connection			connection1, connection2;

			//--add filters to graph if necessary
			tmpFilter = connectable1 as Filter;
			// A pin endpoint is resolved to its owner filter, so the filter is what gets added to
			// the graph.
			if (tmpFilter == null)
			{
				Pin tmp = connectable1 as Pin;

				tmpFilter = tmp.GetOwnerFilter();
			}

			if (tmpFilter.OwnerGraph == null)
				graph.AddFilter(tmpFilter, tmpFilter.Name);

			for (int k = 0; k < intermediateFilters.Count; k++)
			{
				tmpFilter = intermediateFilters[k] as Filter;

				if (tmpFilter.OwnerGraph == null)
					graph.AddFilter(tmpFilter, tmpFilter.Name);
			}

			tmpFilter = connectable2 as Filter;
			if (tmpFilter == null)
			{
				Pin tmp = connectable2 as Pin;

				tmpFilter = tmp.GetOwnerFilter();
			}

			if (tmpFilter.OwnerGraph == null)
				graph.AddFilter(tmpFilter, tmpFilter.Name);

			//--connect stuff
			previousConnectable			= connectable1;

			for (int k = 0; k < intermediateFilters.Count; k++)
			{
				tmpFilter = intermediateFilters[k] as Filter;

				connection1 = new Connection(graph, previousConnectable, tmpFilter, mType);
				connection1.Connect(true);

				if (connection1.IsConnected == false)
				{
					//--disconnect the previous ones
					if (k > 0)
					{
						// Tears down the part already built, from the original source up to the
						// last filter that connected. At k equal to 0 nothing was joined yet.
						connection2 = new Connection(graph, connectable1, previousConnectable, mType);
						connection2.DisconnectFiltersInChain();
					}

					return null;
				}

				previousConnectable = tmpFilter;
			}

			//--connect previousConnectable with sink filter
			connection2 = new Connection(graph, previousConnectable, connectable2, mType);
			connection2.Connect(true);

			// With no intermediates there is nothing upstream to undo, and newConnection stays
			// null.
			if (connection2.IsConnected == false)
			{
				//--disconnect the previous ones
				if (intermediateFilters.Count > 0)
				{
					connection1 = new Connection(graph, connectable1, previousConnectable, mType);
					connection1.DisconnectFiltersInChain();
				}
			}
			else
				newConnection = new Connection(graph, connectable1, connectable2, mType);

			return newConnection;
		} //--end of CreateNewConnection


		public bool Connect(bool intelligentConnect)
		{
			Filter	filter1 = null, filter2 = null;
			bool	connected;
			Pin pin1 = connectableObject1 as Pin;

			Pin pin2 = connectableObject2 as Pin;

			// Pins recorded by the constructor's probe take precedence. After that come the two
			// pins given, then the pin and filter combinations. Two non-pin, non-filter endpoints
			// give false.
			if (connectedPin1 != null && connectedPin2 != null)
			{
				connected = InternalConnect(connectedPin1, connectedPin2, intelligentConnect);
			}
			else if (pin1 != null && pin2 != null)
			{
				connected = InternalConnect(pin1, pin2, intelligentConnect);
			}
			else
			{
				filter1 = connectableObject1 as Filter;
				filter2 = connectableObject2 as Filter;

				if (pin1 != null && filter2 != null)
				{
					connected = InternalConnect(pin1, filter2, intelligentConnect);
				}
				else if (filter1 != null  && pin2 != null)
				{
					connected = InternalConnect(filter1, pin2, intelligentConnect);
				}
				else if (filter1 != null  && filter2 != null)
				{
					connected = InternalConnect(filter1, filter2, intelligentConnect);
				}
				else
				{
					connected = false;
				}
			}

			return connected;
		} //--end of Connect

		/// <summary>
		/// Breaks the link at each recorded pin that still has a peer. The pin fields keep their
		/// values.
		/// </summary>
		public void Disconnect()
		{
			if (connectedPin1 != null)
				if (connectedPin1.GetConnectedPin() != null)
					graphBuilder.Disconnect(connectedPin1);

			if (connectedPin2 != null)
				if (connectedPin2.GetConnectedPin() != null)
					graphBuilder.Disconnect(connectedPin2);

			connected			= false;
		}//--end of Disconnect

		/// <summary>
		/// Recurses from the first intermediate filter to the sink, then cuts the source from that
		/// filter. For A, B, C, S this cuts C from S, then B from C, then A from B, with no
		/// intermediates left at the innermost level.
		/// </summary>
		public void DisconnectFiltersInChain()
		{
			ArrayList filterList = null;
			filterList = IntermediateFilterList;

			if (filterList.Count > 0)
			{
				//disconnect the middle filter from the sink of the connection
				Connection disconnection = new Connection(graphBuilder, filterList[0] as Filter, connectableObject2, mediaType);
				disconnection.DisconnectFiltersInChain();

				//disconnect middle filter from source of the connection
				Connection disconnection1 = new Connection(graphBuilder, connectableObject1, filterList[0] as Filter, mediaType);
				disconnection1.Disconnect();
			}
			else
				Disconnect();
		}//--end of DisconnectFiltersInChain

		/// <summary>
		/// Whether the last successful InternalConnect used intelligent connect.
		/// </summary>
		protected bool connectedIntelligent;
		protected bool connected;

		/// <summary>
		/// Endpoint pins written by InternalIsConnected. Pin-to-pin joins through InternalConnect
		/// do not set them.
		/// </summary>
		protected  Pin connectedPin1;
		protected  Pin connectedPin2;

		protected IConnectable connectableObject1;
		protected IConnectable connectableObject2;
		protected Graph graphBuilder;
		protected MediaType mediaType;
	} //--end of Connection
}
