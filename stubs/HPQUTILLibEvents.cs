// Stand-in for the HPQUTILLib COM object whose events _IStatusEvents_EventProvider and
// _IUiConnectionEvents_EventProvider subscribe to: a connection-point container
// (UCOMIConnectionPointContainer) with one connection point (UCOMIConnectionPoint) for the
// status event interface _IStatusEvents and one for the message interface _IUiConnectionEvents.
// Each point keeps the sinks advised on it under their cookies; the Raise methods call the
// event on every sink still advised, in the order they were advised.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace HPQUTILLib
{
  public class EventSourceClass : UCOMIConnectionPointContainer
  {
    // COM's CONNECT_E_NOCONNECTION, for an unknown interface ID or cookie.
    internal const int CONNECT_E_NOCONNECTION = unchecked( (int)0x80040200 );

    EventConnectionPoint _status;
    EventConnectionPoint _messages;

    public EventSourceClass()
    {
      _status = new EventConnectionPoint( this, typeof(_IStatusEvents) );
      _messages = new EventConnectionPoint( this, typeof(_IUiConnectionEvents) );
    }

    public void FindConnectionPoint( ref Guid riid, out UCOMIConnectionPoint ppCP )
    {
      if ( riid == typeof(_IStatusEvents).GUID )
        ppCP = _status;
      else if ( riid == typeof(_IUiConnectionEvents).GUID )
        ppCP = _messages;
      else
        throw new COMException( "No connection point for " + riid, CONNECT_E_NOCONNECTION );
    }

    public void EnumConnectionPoints( out UCOMIEnumConnectionPoints ppEnum )
    {
      throw new NotImplementedException();
    }

    public void RaiseOnUnloadTask( int nStatus )
    {
      foreach ( _IStatusEvents sink in _status.Sinks )
        sink.OnUnloadTask( nStatus );
    }

    public void RaiseOnPrintTask( int nStatus )
    {
      foreach ( _IStatusEvents sink in _status.Sinks )
        sink.OnPrintTask( nStatus );
    }

    public void RaiseOnTaskName( string strName )
    {
      foreach ( _IStatusEvents sink in _status.Sinks )
        sink.OnTaskName( strName );
    }

    public void RaiseMessageEvent( int nMessage, string strText )
    {
      foreach ( _IUiConnectionEvents sink in _messages.Sinks )
        sink.MessageEvent( nMessage, strText );
    }
  }

  public class EventConnectionPoint : UCOMIConnectionPoint
  {
    UCOMIConnectionPointContainer _container;
    Type _interface;
    SortedList _sinks = new SortedList();
    int _nextCookie = 1;

    internal EventConnectionPoint( UCOMIConnectionPointContainer container, Type iface )
    {
      _container = container;
      _interface = iface;
    }

    // A copy, so a handler may add or remove sinks while an event is raised.
    internal ArrayList Sinks
    {
      get { lock ( _sinks ) return new ArrayList( _sinks.Values ); }
    }

    public void GetConnectionInterface( out Guid pIID )
    {
      pIID = _interface.GUID;
    }

    public void GetConnectionPointContainer( out UCOMIConnectionPointContainer ppCPC )
    {
      ppCPC = _container;
    }

    public void Advise( object pUnkSink, out int pdwCookie )
    {
      if ( !_interface.IsInstanceOfType( pUnkSink ) )
        throw new InvalidCastException( "The sink does not implement " + _interface.Name );
      lock ( _sinks )
      {
        pdwCookie = _nextCookie++;
        _sinks.Add( pdwCookie, pUnkSink );
      }
    }

    public void Unadvise( int dwCookie )
    {
      lock ( _sinks )
      {
        if ( !_sinks.ContainsKey( dwCookie ) )
          throw new COMException( "No sink advised with cookie " + dwCookie, EventSourceClass.CONNECT_E_NOCONNECTION );
        _sinks.Remove( dwCookie );
      }
    }

    public void EnumConnections( out UCOMIEnumConnections ppEnum )
    {
      throw new NotImplementedException();
    }
  }
}
