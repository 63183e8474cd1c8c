/*
 * Holds one tile or object placement from a zone file: file name, shader name, position and
 * rotation, all set together by Init.
 */
using UnityEngine;

//! 구역 파일의 타일/오브젝트 배치 (bg/geoms/<파일 이름>)
public class KMapObjectData
{
	public string m_fileName;
	public string m_shaderName;
	public Vector3 m_pos;
	public Vector3 m_rot;

	public void Init(string fileName, string shaderName, Vector3 pos, Vector3 rot)
	{
		m_fileName = fileName;
		m_shaderName = shaderName;
		m_pos = pos;
		m_rot = rot;
	}
}
