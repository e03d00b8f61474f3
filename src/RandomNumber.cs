/*
 * Seedable generator that mixes four uint state words with shifts and xors on every draw, so a
 * given seed always replays the same sequence. RandomInt and both RandomFloat overloads take the
 * next raw value modulo their range size.
 */
using System;
using UnityEngine;
[Serializable]
public class RandomNumber {
	/// <summary>
	/// First of the four state words; SetSeed replaces it and resets the other three.
	/// </summary>
	private uint seed;//将马迭代参数类中的成员，为了方便ECC进行序列化
    //私有变量里有public的标签才能序列化，结构体就能由public标签
	
	//const 指定不变的常量 比如说pi:物理不会去改变
	private const uint const1 = 1;
	private const uint const2 = 2;
	private const uint const3 = 3;
    /// <summary>
    /// Counts draws since creation; SetSeed does not reset it.
    /// </summary>
    public uint randCounter = 0;
	private uint constant1 = 1;
	private uint constant2 = 2;
	private uint result = 3;

	void ResetConstants(){
		constant1 = 1;
		constant2 = 2;
		result = 3;
	}
	//设置种子值
	public void SetSeed(uint _seed){
		ResetConstants ();
		seed=_seed;
	}

    //迭代，生产随机数
	public uint InitRandomNumber(){
		// Each draw shifts the words along one place and builds the new last word from the old
		// last word and the old first word; uint shifts drop any bits that overflow.
		uint a = seed ^ (seed<<11);//a,b为临时的随机数据
        //exclusive or //shifting符号 ，左移符号
		seed=constant1;
		constant1=constant2;
		constant2=result;

		result = result ^ (result >> 19) ^ (a ^ (a >> 8));//环形
        //符号>>是右移符号
        randCounter++;
		return result;
	}
	//一个数对另外第二个数取余，如果第一个数在第二个数内就等于它
	public int RandomInt(int _min,int _max){
		// Both ends are included: RandomInt(1, 6) maps the raw value mod 6 to 1..6.
		return (int)((InitRandomNumber()% (_max-_min+1))+_min);
        //InitRandomNumber 是无符合位的，再强制转换成int
	}



	//return a random float between two float
    //如果用随机数方法，C,D值都range.减去之后给到result,看之间有多少个数
    //相同整数再除以10的平方，获得一个小数点后两位的结果
	public float RandomFloat(float _min,float _max){
		float dp = 0;//decimalPoint 小数点后数位
		int newMin = 0;
		int newMax = 0;
		// dp is the larger count of fraction digits in the round-trip strings, or 1 when both
		// values are whole numbers; RandomFloat(0.5, 2.25) gives dp 2, draws from 50..225 and
		// divides by 100.
		if (_min.ToString ("R").IndexOf('.') < 0 && _max.ToString ("R").IndexOf('.') < 0) {
			dp = 1;
		} else if (_min.ToString ("R").IndexOf('.') < 0) {//不是1整数
            dp = (_max.ToString("R").Split('.')[1]).Length;
        } else if (_max.ToString ("R").IndexOf('.') < 0) {
            dp = (_min.ToString("R").Split('.')[1]).Length;
        } else if (_min.ToString ("R").Split('.')[1].Length> _max.ToString ("R").Split ('.')[1].Length) {
			dp = (_min.ToString("R").Split('.')[1]).Length;
		}else{
			dp = (_max.ToString("R").Split('.')[1]).Length;
		}
		float min = _min * Mathf.Pow(10,dp);
		float max = _max * Mathf.Pow(10, dp);
        //“R”小数点后位数

		newMin = (int)min;
		newMax = (int)max;

		int rd = ((int)(InitRandomNumber () % (newMax - newMin + 1))+newMin);
		return (rd/(Mathf.Pow (10, dp)));

	}
//自己习惯的小数点下位数的传入方式
    public float RandomFloat(int _min, int _max, int _decimalAccuracy)
	{
		int newMin = 0;
		int newMax = 0;
		// RandomFloat(0, 1, 2) draws from 0..100 and returns a value in 0.00..1.00.
		newMin = (int)(_min * Mathf.Pow(10,_decimalAccuracy));
		newMax = (int)(_max * Mathf.Pow(10, _decimalAccuracy));
		int rd = ((int)(InitRandomNumber() % (newMax - newMin + 1)) + newMin);

		return (rd / (Mathf.Pow(10, _decimalAccuracy)));
	}

}
