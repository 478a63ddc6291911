/*
 * Lists, shows, creates, edits and deletes the signed-in user's Compte rows, each GET form paired
 * with a POST handler. Every action first requires the "IdUtilisateur" session key set at login.
 * Every read and write is scoped to that user id, so another user's account behaves exactly like a
 * missing one. POST handlers overwrite the posted IdUtilisateur with the session value before
 * saving, and successful writes redirect back to the bank list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using FamilyBudget.Models;
using FamilyBudget.Data;

namespace FamilyBudget.Controllers
{
    public class BankController : Controller
    {
        /// <summary>
        /// Shared by all queries of one request and released in Dispose below.
        /// </summary>
        private readonly ApplicationDbContext _context = new ApplicationDbContext();

        // GET: Bank
        public IActionResult bank()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login","Compte");
            }
            // The list view receives only accounts whose IdUtilisateur equals the session id,
            // loaded synchronously.
            return View(_context.Comptes.Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))).ToList());
        }

        // GET: Bank/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }

            if (id == null)
            {
                return NotFound();
            }

            // Matching on both the id and the owner gives a 404 for a foreign account and for a
            // missing one alike.
            var compte = await _context.Comptes
                .FirstOrDefaultAsync(m => m.IdCompte == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (compte == null)
            {
                return NotFound();
            }

            return View(compte);
        }

        // GET: Bank/Create
        public IActionResult Create()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            return View();
        }

        // POST: Bank/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("IdUtilisateur,Type,Solde")] Compte compte)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // Replaces whatever IdUtilisateur the form posted, before ModelState is checked, so a
            // new account always belongs to the signed-in user.
            compte.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            if (ModelState.IsValid)
            {
                _context.Add(compte);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(bank));
            }
            return View(compte);
        }

        // GET: Bank/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            // FindAsync looks up by primary key only, so ownership is tested on the next line
            // rather than in the query.
            var compte = await _context.Comptes.FindAsync(id);
            if (compte == null || compte.IdUtilisateur != int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                return NotFound();
            }
            return View(compte);
        }

        // POST: Bank/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("IdCompte,IdUtilisateur,Type,Solde")] Compte compte)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            compte.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // Rejects a route id that differs from the posted IdCompte, and any id the session
            // user does not own. Any returns a bool without tracking the row, so Update can attach
            // the detached compte without clashing with a tracked copy.
            if (id != compte.IdCompte || !_context.Comptes.Any(c => c.IdCompte == id && c.IdUtilisateur == compte.IdUtilisateur))
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                // Update marks every bound column as modified, so Type and Solde are written
                // exactly as posted.
                _context.Update(compte);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(bank));
            }
            return View(compte);
        }

        // GET: Bank/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            var compte = await _context.Comptes
                .FirstOrDefaultAsync(m => m.IdCompte == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (compte == null)
            {
                return NotFound();
            }

            return View(compte);
        }

        // POST: Bank/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var compte = await _context.Comptes.FindAsync(id);
            // A missing or foreign id removes nothing. The save that follows then changes nothing,
            // and the user is still redirected to the list without an error.
            if (compte != null && compte.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                _context.Comptes.Remove(compte);
            }

            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(bank));
        }

        // Libère le contexte à la fin de la requête
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _context.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
