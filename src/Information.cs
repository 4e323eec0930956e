/*
 * Holds a lazily created shared instance that carries one integer list, vipGiftList.
 */
using UnityEngine;
using System.Collections.Generic;

public class Information 
{
	static Information instance = null;
	public List<int> vipGiftList ;


	public static Information GetInstance() {
		if (instance == null) {
			instance = new Information ();
		}

		return instance;
	}
}
