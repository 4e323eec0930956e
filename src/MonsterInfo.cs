/*
 * Plain data holder for one monster's ids, path, timing, state and speed.
 */
using System.Net.Sockets;

public class MonsterInfo
{
	public int ins_id;
	public int id;
	public int path;
	public int wp_id;
	public float time;
	public int state;
	public float Speed;
}
