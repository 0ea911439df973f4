/*
 * Describes a serializable client action that carries an exception and takes its caption from the
 * resource strings.
 */
using System;

using Ultima.Client;
using GartaLio.Properties;

namespace Ultima.Client.Actions
{
    [Serializable]
    public class ShowExceptionAction : ClientAction
    {
    	private Exception ed;
    	public Exception Exception
    	{
    		get{return ed;}
    		set{ed=value;}
    	}
    	public override string Caption 
        {
            get 
            {
                return Strings.ShowExceptionAction.Caption;
            }
        }
    
       	/// <summary>
       	/// Leaves Exception null until a caller assigns it.
       	/// </summary>
       	public ShowExceptionAction()
    	{
    	}
    }
}
