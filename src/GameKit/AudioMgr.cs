/*
 * Plays game sound through one GameObject made in init, which carries an AudioListener and two
 * AudioSources: one for music and one for effects. Each clip is looked up by a path with "audio/"
 * in front, loaded from the AssetsMgr cache on first use, and kept in a dictionary for later
 * calls. Muting works per source, so music and effects switch on and off separately. Use Get
 * rather than new, because init builds the objects every other method needs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    public class AudioMgr : Manager
    {
        private static AudioMgr _manager;

        public GameObject audio;
        public AudioListener listener;
        public AudioSource music_source;
        public AudioSource effect_source;
        /// <summary>
        /// Keys are the full prefixed path, for example playEffect("click") stores its clip under
        /// "audio/click".
        /// </summary>
        private Dictionary<string, AudioClip> clips;

        public static AudioMgr Get()
        {
            if(_manager == null)
            {
                _manager = new AudioMgr();
                _manager.init();
                return _manager;
            }
            else
            {
                return _manager;
            }
        }

        public override bool init()
        {
            audio = new GameObject("GAME_AUDIO");
            listener = audio.AddComponent<AudioListener>();
            music_source = audio.AddComponent<AudioSource>();
            effect_source = audio.AddComponent<AudioSource>();
            clips = new Dictionary<string, AudioClip>();

            return true;
        }


        public void setAudio(bool play){
            if(play){
                onAudio();
            }
            else{
                offAudio();
            }
        }

        public void setMusic(bool play){
            if(play){
                onMusic();
            }
            else{
                offMusic();
            }
        }


        /// <summary>
        /// Only the effects source changes here; the music source and the listener are left as they
        /// are.
        /// </summary>
        public void onAudio(){
            effect_source.mute = false;
        }

        public void offAudio(){
            effect_source.mute = true;
        }

        public void onMusic(){
            music_source.mute = false;
        }

        public void offMusic(){
            music_source.mute = true;
        }




        public void playEffect(string path){
            path = "audio/" + path;
            AudioClip clip;
            if(clips.ContainsKey(path)){
                clip = clips[path];
            }
            else{
                // If the cache lookup or the Add throws, the sound is skipped without notice and
                // nothing is cached, so the next call tries the load again.
                try{
                    clip = AssetsMgr.Get().cache.getObject(path) as AudioClip;
                    clips.Add(path, clip);
                }
                catch{
                    return;
                }
            }
            effect_source.PlayOneShot(clip);
        }

        public void playMusic(string path, bool loop = true, float volume = 0.5f){
            path = "audio/" + path;
            AudioClip clip;
            if(clips.ContainsKey(path)){
                clip = clips[path];
            }
            else{
                try{
                    clip = AssetsMgr.Get().cache.getObject(path) as AudioClip;
                    clips.Add(path, clip);
                }
                catch{
                    return;
                }
            }
            // Play restarts from the beginning even if this same clip was already playing.
            music_source.clip = clip;
            music_source.loop = loop;
            music_source.volume = volume; 
            music_source.Play();
        }
    }
}
