/*
 * Declares ServerInfo, a class with no fields and only a parameterless constructor.
 */
using UnityEngine;

public class ServerInfo{
	public ServerInfo(){

	}

}
