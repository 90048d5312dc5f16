/// <summary>
/// The quality settings a script or object registers with GameQualityManager: memory levels,
/// the script level, culling layers and particle levels.
/// </summary>
public enum PQualityType
{
    scene_d_memory_qs,
    uitex_memory_q,
    partical_memory_qs,
    character_memory_qs,
    other_memory_qs,
    lightmap_memory_qs,
    bg_audio_mem_qs,
    ui_audio_mem_qs,
    skill_audio_mem_qs,
    voice_audio_mem_qs,
    scene_audio_mem_qs,
    special_audio_mem_qs,
    script_qs,
    light_cull_layers,
    camera_cull_layers,
    scene_particale_qs,
    skill_partical_qs
}
