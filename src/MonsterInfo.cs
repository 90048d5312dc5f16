/// <summary>
/// Plain record of one monster with public fields only: id, scene_sn, monster_sn and entity_id,
/// then level, star, grade and role. It has six skill slots, each with a level, rate and sn, plus
/// speed, range, distance, angle, life, attack, armor and critical values as ints and floats. With
/// no constructor or initializers, every field starts at zero until set.
/// </summary>
public class MonsterInfo {
	//怪物索引
	public int id  ;
	public int scene_sn;
	public int monster_sn ;
	public int entity_id ;

	//怪物等级
	public int level ;
	public int star ;
	public int grade ;
	public int role ;
	public int skill1_level ;
	public int skill2_level ;
	public int skill3_level ;
	public int skill4_level ;
	public int skill5_level ;
	public int skill6_level ;
	public int skill1_rate ;
	public int skill2_rate ;
	public int skill3_rate ;
	public int skill4_rate ;
	public int skill5_rate ;
	public int skill6_rate ;
	public int skill1_sn ;
	public int skill2_sn ;
	public int skill3_sn ;
	public int skill4_sn ;
	public int skill5_sn ;
	public int skill6_sn ;
	public float attack_speed ;
	public float attack_range ;
	public float missile_speed ;
	public float normal_speed ;
	public float increased_speed ;
	public float increased_speed_distance ;
	public int target_angle ;
	public float untarget_distance ;
	public float target_distance ;
	public int life ;
	public int physical_attack ;
	public int physical_armor ;
	public int magical_power ;
	public int magical_resistance ;
	public float critical_value ;
	public float critical_damage ;
}
