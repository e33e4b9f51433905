/*
 * Plays notes of a melody in sequence, one step each time playNoteSAccordingClick is called,
 * through FMOD one-shot events. The shared instance picks one of two note strings at random when
 * it is created. Each entry is a note name or several names joined by dots that sound together. A
 * static position advances and wraps around to the start, so the melody repeats.
 */
using FMODUnity;
using System;
using UnityEngine;

public class SongController
{
    private static SongController instance;

    public string[] notes;

    private string notesJingleBell;

    private string notesSeeYouAgain;

    /// <summary>
    /// Static and shared by every instance; it is never reset when the melody changes, and the wrap
    /// check keeps it within the current notes array.
    /// </summary>
    private static int currentPos;

    public SongController()
    {
        this.notesJingleBell = "e3,e3,e3,e3,e3,e3,e3,g3,c3,d3,e3,f3,f3,f3,f3,e3,e3,e3,d3,d3,c3,d3,g3,e3,e3,e3,e3,e3,e3,e3,g3,c3,d3,e3,f3,f3,f3,f3,e3,e3,g3,g3,f3,d3,c3,a3,g3,f3,d3,c3,g2,e3,d3,c3,g2,g2.g2,g2,e3,d3,c3,a2,a2.a2,a2,f3,e3,d3,b2,g3.g3,g3,g3,f3,d3,e3,g2.g2,g2,e3,d3,c3,g2,g2.g2,g2,e3,d3,c3,a2,a2.a2,a2,f3,e3,d3,g3,g3,g3,g3,a3,g3,f3,d3,c3,e3,e3,e3,e3,e3,e3,e3,g3,c3,d3,e3,f3,f3,f3,f3,e3,e3,e3,d3,d3,c3,d3,g3,e3,e3,e3,e3,e3,e3,e3,g3,c3,d3,e3,f3,f3,f3,f3,e3,e3,g3,g3,f3,d3,c3,g3,g3,a3,b3,c4,g3,c4";
        this.notesSeeYouAgain = "f2.a2,d3,c3,c2.g2,c3,d3,e3,d3,c3,d3,a2.f2,d3,c3,e2.g2,c3,d3,e3,d3,c3,d3,a2.f2,d3,c3,e2.g2,c3,d3,e3,d3,c3,d3,a2.f2,d3,c3,e2.g2,d2,e2,g2,a2,g2,c2,a1.d2,a1.d2,c2,c2.e2,e2,g2,a2,c3,a2,g2,e2,d2,d2,c2,d2,d2,e2,a1.c2,e2,g2,a2,g2,c2,d2,d2,c2,e2,a2,c3,d3,e3,d3,c3,d3,c3,a2,c3,d3,d3,c3,c3,a2,c3,d3,d3,c3,c3,e1,d1,e1,d1,e1,d1,e1,g1,e1,d1,e1,d1,c1,a,c1,d1,e1,c1,a,c1,a,c1,d1,e1,c1,a,c1,a,c1,d1,c1,c1,d1,e1,d1,e1,d1,e1,d1,e1,g1,e1,d1,e1,d1,c1,a,c1,d1,e1,c1,a,c1,a,c1,d1,e1,c1,a,c1,a,c1,d1,c1,a.e1.a1,g.c1.g1,a.c1.f1,g.c1.e1,e1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,e.a,e1,c1,c1,c1,c1,c1,c1,c1,c1,d1,e1,d1,c1,e1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,c1,e.a,e1,c1,c1,c1,c1,c1,c1,c1,c1,d1,e1,c1,d2,e2,g2,a2,g2,c2,a1.d2,a1.d2,c2,c2.e2,e2,g2,a2,c3,a2,g2,e2,d2,d2,c2,d2,d2,e2,a1.c2,e2,g2,a2,g2,c2,d2,d2,c2,e2,a2,c3,d3,e3,d3,c3,d2,c3,a2,c3,d3,d3,c3,c3,a2,c3,d3,d3,c3,c3,G-1.c,g,c1,g1,g1.c2.g2";
        // Range(1, 3) returns 1 or 2, so each string is chosen about half the time.
        if (UnityEngine.Random.Range(1, 3) > 1)
        {
            this.notes = this.notesSeeYouAgain.Split(',');
            return;
        }
        this.notes = this.notesJingleBell.Split(',');
    }

    public static SongController getInstance()
    {
        if (SongController.instance == null)
        {
            // The melody is chosen only once, when the first caller creates the instance.
            SongController.instance = new SongController();
        }
        return SongController.instance;
    }

    public void playNoteSAccordingClick(StudioEventEmitter fmod)
    {
        // With sound off the position does not advance, so the melody resumes where it stopped.
        if (!GameStats.isSoundOn())
        {
            return;
        }
        string note = this.notes[SongController.currentPos];
        if (note.IndexOf('.') == -1)
        {
            fmod.playOneShot("event:/Sound/MainNotes/" + note);
        }
        else
        {
            // An entry such as "g2.g2" splits into two names, each played as its own event under
            // event:/Sound/MainNotes/.
            string[] chord = note.Split('.');
            for (int i = 0; i < chord.Length; i++)
            {
                fmod.playOneShot("event:/Sound/MainNotes/" + chord[i]);
            }
        }
        SongController.currentPos++;
        // After the last entry the position returns to 0, so the next call plays the first entry
        // again.
        if (SongController.currentPos >= this.notes.Length)
        {
            SongController.currentPos = 0;
        }
    }
}
